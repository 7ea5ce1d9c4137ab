using UnityEngine;

public class DeathZone : MonoBehaviour
{
	private static int num = 0;
	private void OnTriggerEnter2D(Collider2D collision)
	{
		num ++;
		if (num == 5) {
			num = 0;

			GameManager.instance.Stars--;
			SoundManager.instance.LostCandy ();
		}
	}
}
