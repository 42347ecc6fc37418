/*
 * Declares the expedition rule popup, which adds nothing to PopFVUI's behavior.
 */
using UnityEngine;

public class YuanZhengRuleUI : PopFVUI
{
    
}
