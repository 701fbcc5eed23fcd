// The engine's part of starting the game, which Unity does itself: the Start scene holds the
// GameController object (again each time that scene loads, so RestartGame boots anew), and frames run
// until the game has nothing left to do, or for at most a minute of game time.
using FENDEZA;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.SceneLoading += scene =>
{
    if (scene == "Start") new GameObject("GameController").AddComponent<GameController>();
};
SceneManager.LoadScene("Start");
int frames = Engine.Run(() => Engine.frameCount > 1 && !Engine.Busy, 3600);
Debug.Log("Ran " + frames + " frames; scene " + SceneManager.GetActiveScene().name);
