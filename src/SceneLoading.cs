/*
 * On start, loads the scene with build index Scene in the background and shows its progress on two
 * fill images and a percentage text until loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{
    public int Scene;
    public Image Loading;
    public Image Loading2;
    public Text Percents;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(AsyncLoad());
    }

    void Update()
    {
        	
    }

    IEnumerator AsyncLoad()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(Scene);

        while (!operation.isDone)
        {
            // LoadSceneAsync holds progress at 0.9 until activation, so dividing by 0.9 maps that
            // to 1; for example, 0.45 shows as 50%.
            float progress = operation.progress / 0.9f;
            Loading.fillAmount = progress;
            Loading2.fillAmount = progress;
            
            Percents.text = string.Format("{0:0}%", progress * 100);
            yield return null;
        }
    }
    
    
    
}
