using UnityEngine;
using System.Collections.Generic;

public class BackToPreviousCategory : MonoBehaviour
{
	// Holders left on the way in, the last one on top.
	public List<GameObject> previousCategoryHolder = new List<GameObject>();
	public GameObject currentCategoryHolder;

	public void OnCLick()
	{
		if (previousCategoryHolder.Count == 0)
			return;

		GameObject previous = previousCategoryHolder[previousCategoryHolder.Count - 1];
		previousCategoryHolder.RemoveAt(previousCategoryHolder.Count - 1);

		currentCategoryHolder.SetActive(false);
		previous.SetActive(true);
		previous.GetComponent<CategoryHolder>().SetScrollRect();
		previous.transform.localPosition = previous.GetComponent<CategoryHolder>().holderStartPosition;
		currentCategoryHolder = previous;
		ClothesManager.instance.currentCategoryHolderRect = previous.GetComponent<RectTransform>();

		if (previousCategoryHolder.Count == 0)
			ClothesManager.instance.SetRectScrollForRoot();
		else
			ClothesManager.instance.SetRectScroolForInnerMenu();
	}
}
