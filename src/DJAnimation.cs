/*
 * Sets the Animator's integer parameter ComboNum to 1, 2 or 3 to pick a dance.
 */
using UnityEngine;

public class DJAnimation : MonoBehaviour
{
	private void Start()
	{
		// The setters depend on this cached Animator, so Start must run before any of them.
		this.anim = base.GetComponent<Animator>();
	}

	public void SetDJWeakDance()
	{
		this.anim.SetInteger("ComboNum", 1);
	}

	public void SetDJMediumDance()
	{
		this.anim.SetInteger("ComboNum", 2);
	}

	public void SetDJDiscoDance()
	{
		this.anim.SetInteger("ComboNum", 3);
	}

	private void Update()
	{
	}

	private Animator anim;
}
