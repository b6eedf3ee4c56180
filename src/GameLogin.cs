/*
 * Drives the loading screen. Awake caches the progress bar slider, and Start runs every data
 * loader as nested coroutines in strict sequence, each waiting for the one before it. When the
 * last step, player data, completes, Start sets isDown, and Update then switches to the Game
 * scene.
 */
using UnityEngine;
using System.Collections;

public class GameLogin : MonoBehaviour {

    public static bool isDown = false;
    public static UISlider slider;

    void Awake()
    {
        slider = GameObject.Find("GameUIManager").transform.FindChild("Game 2D UI/Anchor Center/CenterPanel/Loading").transform.FindChild("Center/Progress Bar").GetComponent<UISlider>();
    }

    IEnumerator Start()
    {
        // The asset bundle manager and prefab download come first because the later loaders read
        // the Xml bundle through AssetbundleManager and DownLoadManager.wwwDic.
        yield return StartCoroutine(AssetbundleManager.GetMe().LoadFileToClass(AssetbundleManager.GetMe().filePath));
        yield return StartCoroutine(DownLoadManager.GetMe().DownLoadPrefab());
        yield return StartCoroutine(GameItemManager.GetMe().LoadFileToClass(GameItemManager.GetMe().filePath));
        yield return StartCoroutine(GameTaskManager.GetMe().LoadFileToClass(GameTaskManager.GetMe().filePath));
        yield return StartCoroutine(GameChallengeManager.GetMe().LoadFileToClass(GameChallengeManager.GetMe().filePath));
        yield return StartCoroutine(ItemUpgreadManager.GetMe().LoadFileToClass(ItemUpgreadManager.GetMe().filePath));
        yield return StartCoroutine(ItemTimeManager.GetMe().LoadFileToClass(ItemTimeManager.GetMe().filePath));
        yield return StartCoroutine(LoginAwardManager.GetMe().LoadFileToClass(LoginAwardManager.GetMe().filePath));
        yield return StartCoroutine(GameRankManager.GetMe().LoadFileToClass(GameRankManager.GetMe().filePath));
        yield return StartCoroutine(UITextManager.GetMe().LoadFileToClass(UITextManager.GetMe().filePath));
        yield return StartCoroutine(CoinManager.GetMe().LoadFileToClass(CoinManager.GetMe().filePath));
        yield return StartCoroutine(ChacaterConfig.GetMe().LoadFileToClass(ChacaterConfig.GetMe().filePath));
        yield return StartCoroutine(PlayerData.GetMe().LoadPlayerData());

        isDown = true;
    }

    void Update()
    {
        // isDown is static and is not reset here, so once it is set, every following frame calls
        // LoadLevel again until the scene changes.
        if (!isDown)
            return;
        Application.LoadLevel("Game");
    }
}
