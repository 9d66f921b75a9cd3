using UnityEngine;

/// <summary>
/// Plays or reverses the free-spin label's move and scale tweens together and toggles its effect to
/// match.
/// </summary>
public class FreeSpinNumLable_pre : MonoBehaviour
{
	public TweenPosition TPMove;
	public TweenScale TPScale;
	public GameObject Eff;

	public void SetFreeSpinNumLableEff(bool PlayEff)
	{
		TPMove.Play(PlayEff);
		TPScale.Play(PlayEff);
		Eff.SetActive(PlayEff);
	}
}
