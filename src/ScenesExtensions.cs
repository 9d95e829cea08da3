/*
 * Loads and checks scenes by using each Scenes value's name as the scene name, so enum names must
 * match scene names exactly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


    public static class ScenesExtensions {
        public static bool IsActive(this Scenes scene) {
            return SceneManager.GetActiveScene().name == scene.ToString();
        }

        /// <summary>
        /// Only the async path returns an operation and can show the loading screen; the
        /// synchronous path returns null.
        /// </summary>
        public static AsyncOperation Load(this Scenes scene, bool loadAsync = false, bool hasLoading = true) {
            if(loadAsync) {
                AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(scene.ToString(), LoadSceneMode.Single);
                if(hasLoading)
                    Loading.Instance.Show(asyncOperation);
                return asyncOperation;
            }
            SceneManager.LoadScene(scene.ToString());
            return null;
        }
    }
