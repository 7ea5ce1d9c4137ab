/*
 * On Start, finds a child named ss and attaches a click listener to its Button that writes a debug
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    private Button test;
    void Start()
    {
        test = transform.Find("ss").GetComponent<Button>();
        test.onClick.AddListener(delegate {
            Debug.Log("ssssssssssssss");
        });
  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
