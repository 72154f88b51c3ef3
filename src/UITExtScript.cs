/*
 * Counts a score up by 0.5 every frame and shows it in textField, so the rate follows the frame
 * rate: 30 per second at 60 fps.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITExtScript : MonoBehaviour
{
    [SerializeField]
    private Text textField;

    private float score;

    private void Start()
    {
        textField = textField.GetComponent<Text>();
        score = 0f;
    }

    private void Update()
    {
        score += 0.5f;
        textField.text = score.ToString();
    }
}
