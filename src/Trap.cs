using UnityEngine;

/// <summary>
/// Sits on every cell and is enabled on trap and chest cells. A trapped piece misses the
/// GameController's trapPenalty turns; its isTrapped getter hides the trap again.
/// </summary>
public class Trap : MonoBehaviour
{
	public void addCharacter(CharecterMovement character)
	{
		character.trapCount = GameController.instance.trapPenalty;
		character.trapIcon.enabled = true;
		character.trap.SetActive(true);
	}
}
