/*
 * One static counter shared by every DeathZone; each fifth collider entering costs a star and
 * plays the lost sound.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour
{
	private static int lostCandies = 0;
	private void OnTriggerEnter2D(Collider2D collision)
	{
		lostCandies ++;
		if (lostCandies == 5) {
			lostCandies = 0;

			GameManager.instance.Stars--;
			SoundManager.instance.LostCandy ();
		}
	}
}
