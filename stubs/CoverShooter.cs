// Stand-in for the shooter kit (CoverShooter): a character's health, lowered by weapon hits.
using UnityEngine;

namespace CoverShooter
{
	public class CharacterHealth : MonoBehaviour
	{
		public bool isPlayer;
		public float Health = 100;
	}
}
