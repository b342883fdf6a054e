// The host's part: as BepInEx does, the plug-in's Module is put on a GameObject, and as Unity does,
// its Start is called; then the game starts its GameManager, which runs the waiting item setup.
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<zaltaVik.Module>().Start();
new GameObject("GameManager").AddComponent<GameManager>().Start();
