/*
 * Pushes enemies on impact by applying a force along each contact normal to the other collider's
 * rigidbody.
 */
using UnityEngine;

public class CollisonDetect : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		//此处碰撞检测，只检测是否碰撞到敌人
		if(collision.gameObject.tag != "Enemy")
			return;
		foreach(ContactPoint contact in collision.contacts)
		{
			contact.otherCollider.rigidbody.AddForce(contact.normal * 200); //其中200为力的大小
		}
		
	}
}
