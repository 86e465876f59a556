// Stand-in for NGUI's TweenScale component; src only enables and disables it, so it holds nothing.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
}
