// Stand-in for the Unity engine: the level scenes are not in the project, so loading one prints its index and keeps it.
using System;

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// the last scene loaded, for the host to read; -1 while none is
		public static int loadedScene { get; internal set; } = -1;

		public static void LoadScene(int sceneBuildIndex){
			Console.WriteLine("[Scene] load " + sceneBuildIndex);
			loadedScene = sceneBuildIndex;
		}
	}
}
