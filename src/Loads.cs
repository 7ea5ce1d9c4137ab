using UnityEngine;
using UnityEngine.SceneManagement;

public class Loads : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Loads1", 2);
    }

    public void Loads1()
    {
        SceneManager.LoadScene("Menu");
        LevelManager.instance.SaveProgress(1);
    }
}
