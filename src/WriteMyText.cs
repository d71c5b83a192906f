/*
 * Typewriter effect for a UI Text that reveals one more character per delay and enables OkBtn when
 * the last character appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WriteMyText : MonoBehaviour {
    public GameObject OkBtn;
    public Text obj;
    public string text;
    public float speed = 2f;

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// speed is seconds per character: ten characters at 0.05 take 0.5 s. With empty text the loop
    /// is skipped and OkBtn is left unchanged.
    /// </summary>
    public IEnumerator writetheText(Text obj, string text, float speed)
    {
        string gradualText = string.Empty;
        obj.text = "_";
        for (int i = 0; i < text.Length; i++)
        {
            gradualText += text[i];
            obj.text = gradualText;
            yield return new WaitForSeconds(speed);
            if (i == text.Length - 1)
            {
                OkBtn.SetActive(true);
                OkBtn.GetComponent<Button>().interactable = true;
            }
        }
        obj.text = text;
    }
}
