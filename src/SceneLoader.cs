/*
 * Hides a loading canvas at start, then shows it when asked to switch scenes and starts loading
 * the new scene asynchronously. Visibility is changed by enabling or disabling the Renderer,
 * Collider and Canvas components under a transform, while its GameObjects stay active.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

	public Transform t_LoadingCanvas;

	// Use this for initialization
	void Start()
	{
		HandleVisiblility(t_LoadingCanvas, false);
	}

	private void HandleVisiblility(Transform content_t, Boolean show_b)
	{
		// Passing true includes components on inactive children, so they are switched as well.
		Renderer[] renderers = content_t.GetComponentsInChildren<Renderer>(true);
		Collider[] colliders = content_t.GetComponentsInChildren<Collider>(true);
		Canvas[] canvases = content_t.GetComponentsInChildren<Canvas>(true);

		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = show_b;
		}
		foreach (Collider collider in colliders)
		{
			collider.enabled = show_b;
		}
		foreach (Canvas canvas in canvases)
		{
			canvas.enabled = show_b;
		}
	}

	// Shows the loading canvas and loads the target scene asynchronously
	// https://docs.unity3d.com/ScriptReference/SceneManagement.SceneManager.LoadSceneAsync.html
	public void LoadScene(string sceneToLoad_st)
	{
		HandleVisiblility(t_LoadingCanvas, true);
		// Single mode replaces all open scenes, so the canvas stays visible until the old scene is
		// unloaded.
		SceneManager.LoadSceneAsync(sceneToLoad_st, LoadSceneMode.Single);
	}
}
