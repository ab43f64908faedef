/*
 * Button handlers that play the bubble sound, then load a scene by build index or toggle the
 * credits canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
	public GameObject creditsCanvas;

    public void LoadLevelAsync(int sceneIndex)
    {
      Sound.instance.Bubble();

      SceneManager.LoadSceneAsync(sceneIndex);
    }

    public void Credits()
    {
        Sound.instance.Bubble();

    	creditsCanvas.SetActive(!creditsCanvas.activeSelf);
    }
}
