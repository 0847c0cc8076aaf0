/*
 * Destroys the GameObject this component sits on when DestroySelf is called.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
	public void DestroySelf()
	{
        Destroy(gameObject);
	}
}
