using UnityEngine;
using UnityEngine.SceneManagement;

public class Loads : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("LoadMenu", 2);
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
        LevelManager.instance.SaveProgress(1);
    }
}
