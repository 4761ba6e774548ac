using UnityEngine;

[System.Serializable]
public class rePosYJS : MonoBehaviour
{
		public rePosYJS ()
		{
		}
		
		public void Start()
		{
		}
		
		public void Awake()
		{
		Vector3 loc = this.transform.position;
		loc.x = -623f;
		this.transform.position = loc;
		loc = this.transform.position;
		loc.y = -290.19f;
		this.transform.position = loc;
		loc = this.transform.position;
		loc.z = 0;
		this.transform.position = loc;		
		}
		
		public void Update()
		{
		}
}
