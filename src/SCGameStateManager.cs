 
 
 
 
 
 
 
 
using UnityEngine;
