// Replacement for NGUI's TypewriterEffect: a plain stand-in, on while enabled; nothing is drawn, so the UILabel on its object shows its text whole.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
}
