/*
 * Lays out a row of buttons and ties it to the parent ScrollRect, using ClothesManager's itemSize
 * and spacing. Awake counts the children active in the hierarchy, widens the holder to fit them
 * and spaces them left to right around its centre. It then deactivates every non-root holder and
 * stores the final position in holderStartPosition. SetScrollRect chooses the scroll content: root
 * holders always, others only when wider than the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CategoryHolder : MonoBehaviour {
	
	public string holderName;
	
	private List<Button> items;
	
	private RectTransform rectTransform;
	
	public Vector3 holderStartPosition;
	
	public bool isRoot;
	public bool isItemHolder;
	
	void Awake () {
		rectTransform = GetComponent<RectTransform>();
		
		if(holderName!=string.Empty){
			name = holderName;
		}

		items = new List<Button>();
		
		foreach(Transform child in transform){
			if(child.gameObject.activeInHierarchy)
			items.Add(child.GetComponent<Button>());
		}

		transform.localPosition = new Vector3(0,0,0);
		
		if(items.Count>0){
		
			// Three items of size 100 with spacing 10 give a width of 2*10 + 3*100 = 320.
			rectTransform.sizeDelta = new Vector2( (items.Count - 1)*(ClothesManager.instance.spacing) + items.Count * ClothesManager.instance.itemSize, rectTransform.sizeDelta.y );
			
			transform.localPosition = new Vector3( rectTransform.sizeDelta.x / 2 - (transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2)+(ClothesManager.instance.itemSize), 0,0);
		
			// For 320 wide and size 100 the first item starts at -160 + 50 = -110, so the items
			// land at -110, 0 and 110.
			float elementPosition = -(rectTransform.sizeDelta.x / 2) + (ClothesManager.instance.itemSize / 2);
			
			for(int i=0; i<items.Count; i++){
				items[i].transform.localPosition = new Vector3(elementPosition,0,0);
				elementPosition = elementPosition + (ClothesManager.instance.spacing)  + ClothesManager.instance.itemSize;
			}
			
			if(isRoot)
				SetScrollRect();
		}
		
		if(!isRoot){
			gameObject.SetActive(false);
		}
		holderStartPosition = transform.localPosition;

		// An aspect between 0.74 and 0.76, such as 3:4 at 0.75, resizes the parent to 780 by 200.
		if(Camera.main.aspect>0.74f && Camera.main.aspect<0.76f)
			transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(780,200);
	}
	
	public void SetScrollRect(){
		if(isRoot){
			transform.parent.GetComponent<ScrollRect>().content =  rectTransform;
		}
		else if (transform.parent.GetComponent<RectTransform>().sizeDelta.x < rectTransform.sizeDelta.x){
			transform.parent.GetComponent<ScrollRect>().content =  rectTransform;
		}
		else{
			transform.parent.GetComponent<ScrollRect>().content =  null;
		}
	}
}
