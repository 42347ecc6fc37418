using UnityEngine;
using FluorineFx.AMF3;

public class LoadingManager
{

}
