/*
 * Shows the loading slider, then loads the scene with the given build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sliderMgr : MonoBehaviour {

	public GameObject loadingSlider;

	public void enableSlider(int level){
		loadingSlider.SetActive(true);
		SceneManager.LoadScene(level);
	}
}
