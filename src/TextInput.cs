/*
 * Typewriter effect: clears the attached SpriteText, then adds one character of a fixed string
 * every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class TextInput : MonoBehaviour {

	SpriteText showText;
	string str = "hello , i am ari";
	void Start () {
		showText = GetComponent<SpriteText>();
		StartCoroutine(TextEffect(str));
		
	}
	private IEnumerator TextEffect(string content)
	{
		showText.Text = string.Empty;
		for(int i = 0; i < content.Length; ++i)
		{
			showText.Text += content[i];
			yield return new WaitForSeconds(0.1f);
		}
	}	
}
