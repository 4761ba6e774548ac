/*
 * Sets this object's position to one fixed point, once, in Awake.
 */
using UnityEngine;

[System.Serializable]
public class rePosYJS : MonoBehaviour
{
		public void Start()
		{
		}
		
		public void Awake()
		{
		this.transform.position = new Vector3 (-623f, -290.19f, 0);
		}
		
		public void Update()
		{
		}
}
