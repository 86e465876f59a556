// Stand-in for Cartoon FX's translate component; src only finds it and disables it, so it holds nothing.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
