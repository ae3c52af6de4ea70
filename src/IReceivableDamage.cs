/*
 * Contract for objects with settable health that take integer damage.
 */
using UnityEngine;

public interface IReceivableDamage
{
	 int Health{ get; set;}
	bool ReceiveDamage (int damage);

}
