/*
 * Empty MonoBehaviour that adds no fields, methods or behaviour to its GameObject.
 */
using UnityEngine;

public class ReferencedFrom : MonoBehaviour 
{
}
