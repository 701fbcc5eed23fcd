/*
 * Starts the game. It loads the saved profile, then initializes window info, asset bundles and
 * audio synchronously. Next, on a GameController coroutine, it waits for all game data to load
 * before preloading bundles and switching to the Update scene. ComeBack returns to Courtyard
 * through the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class GameLogic
    {
        public static void GameLogicStart()
        {
            GameProfile.LoadGameProfile();
            GameInit();
            QMonoSingleton<GameController>.I.StartCoroutine(GameLogics());
        }
        
        private static void GameInit()
        {
            WindowsInfo.Init();
            ABManager.Init();
            AudioController.CreateAudioController();
        }

        private static IEnumerator GameLogics()
        {
            yield return QMonoSingleton<GameController>.I.StartCoroutine(GameData.Data.LoadAll());
            ABManager.PreLoadAB();
            ScenesManager.LoadSceneAsync("Update", true);
        }

        public static void ComeBack()
        {
            ScenesManager.LoadingScene("Courtyard");
        }
    }
}
