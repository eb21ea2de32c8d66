/*
 * Declares an empty UIBehavior subclass with no fields or event keys.
 */
using UnityEngine;
namespace UISystem
{
	public class MovieModeBhvr : UIBehavior
	{
	}	
}
