/*
 * Wraps a UI panel whose open state lives in its Animator's IsOpen bool, plus helpers that hide
 * objects and toggle CanvasGroup interactivity.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	private Animator _animtor;
	/// <summary>
	/// Needs Awake to have cached the Animator first.
	/// </summary>
	public bool IsOpen

	{
		
		get { return _animtor.GetBool("IsOpen");}
		
		set { _animtor.SetBool("IsOpen", value); }

		}

	// Use this for initialization
	public void Awake()
	{
		_animtor = GetComponent<Animator>();

		RectTransform rectTransform = GetComponent<RectTransform>();
		// Zero offsets make the rect's edges sit exactly on its anchors.
		rectTransform.offsetMax = rectTransform.offsetMin = new Vector2(0, 0);
	}

	public void ResetObject()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so a missing or already hidden name does
	/// nothing.
	/// </summary>
	public void DisableObject(string gameObjectName)
	{
		GameObject foundObject = GameObject.Find(gameObjectName);
		if (foundObject != null)
		{
			if (foundObject.activeSelf)
			{
				foundObject.SetActive(false);
			}
		}
	}

	public void EnableInteraction()
	{
	   if(this.GetComponent<CanvasGroup>() != null)
		{
			this.GetComponent<CanvasGroup>().interactable = true;
		}
	}

	public void DisableInteraction()
	{
		if (this.GetComponent<CanvasGroup>() != null)
		{
			this.GetComponent<CanvasGroup>().interactable = false;
		}
	}

	 
}
