/*
 * Base for 2D trigger zones. Start turns the collider into a trigger and makes the body kinematic,
 * so subclasses only react to entries.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
public abstract class BaseTrigger2D : MonoBehaviour
{
	protected virtual void Start()
	{
		GetComponent<Collider2D>().isTrigger = true;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	protected abstract void OnTriggerEnter2D(Collider2D collision);
}
