/*
 * Opens url through Application.OpenURL when clicked.
 */
using UnityEngine;

[AddComponentMenu("KxTool/UI/KxUIOpenUrl")]
public class KxUIOpenUrl : MonoBehaviour 
{
    // 打开网页的Url
    public string url;
	
	void OnClick () 
    {
        Application.OpenURL(url);
	}
}
