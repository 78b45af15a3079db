/*
 * Empty MonoBehaviour marked ExecuteInEditMode that declares no fields or methods.
 */
using UnityEngine;



[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
	
	
	
}
