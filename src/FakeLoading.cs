/*
 * Keeps a loading overlay that survives scene changes. Once SetShowFakeLoading has turned the
 * feature on, the overlay appears when the app is paused and hides fakeLoadingRemovalTimer seconds
 * later. The first child is the overlay, and showing or hiding it also notifies ZenvirixCMS. After
 * each scene load, two of its children are moved in front of the new main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeLoading : MonoBehaviour
{
    public static int fakeLoadingRemovalTimer = 8;
    private static FakeLoading instance;
    public static bool showFakeLoading = false;

    public static FakeLoading Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(FakeLoading)) as FakeLoading;
            }
            return instance;
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelLoaded;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        // Places both overlay children at x 0, y 0, one unit in front of the main camera on z; a
        // camera at z -10 gives z -9. Every loaded scene needs a main camera.
        if (transform.GetChild(0).GetChild(0).position.z != Camera.main.transform.position.z + 1f)
        {
            Vector3 position = new Vector3(0f, 0f, Camera.main.transform.position.z + 1f);
            transform.GetChild(0).GetChild(1).position = position;
            transform.GetChild(0).GetChild(0).position = position;
        }


    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void DisableFakeLoadingPopup()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        ZenvirixCMS.Instance.CMSLoadingHidden();
    }

    void OnApplicationPause(bool status)
    {
        if (status && showFakeLoading)
        {
            // Restarting the timer keeps an earlier scheduled hide from cutting a new pause short.
            CancelInvoke("DisableFakeLoadingPopup");
            transform.GetChild(0).gameObject.SetActive(true);
            Invoke("DisableFakeLoadingPopup", fakeLoadingRemovalTimer);
            ZenvirixCMS.Instance.CMSLoadingStarted();
        }
    }


    public void SetShowFakeLoading()
    {
        if (!showFakeLoading)
        {
            showFakeLoading = true;
        }

        if (transform.GetChild(0).gameObject.activeSelf)
        {
            CancelInvoke("DisableFakeLoadingPopup");
            DisableFakeLoadingPopup();
        }
    }
}
