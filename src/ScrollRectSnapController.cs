using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnapController : MonoBehaviour
{
	public ScrollRect scrollRect;
	// Distance between two neighbouring characters in the content; character 0 sits at content x 0.
	public float characterSpacing;
	public float snapSpeed = 10f;
	public int currentCharacter;

	void Update()
	{
		RectTransform content = scrollRect.content;
		currentCharacter = Mathf.Clamp(Mathf.RoundToInt(-content.anchoredPosition.x / characterSpacing), 0, content.childCount - 1);

		// While the finger is up the content eases onto the nearest character.
		if (!Input.GetMouseButton(0))
		{
			float targetX = -currentCharacter * characterSpacing;
			content.anchoredPosition = new Vector2(Mathf.Lerp(content.anchoredPosition.x, targetX, snapSpeed * Time.deltaTime), content.anchoredPosition.y);
		}
	}
}
