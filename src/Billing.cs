/*
 * Base purchase backend that reports no purchase started; subclasses override Purchase.
 */
using UnityEngine;

public class Billing : MonoBehaviour
{
	public virtual bool Purchase (Product product)
	{
		return false;
	}
}
