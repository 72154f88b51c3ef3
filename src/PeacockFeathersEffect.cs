/*
 * Sets up to seven cards to fan out: Start gives every card the same starting z rotation and fills
 * toRotations with one target angle per card, spread over 90°, 65°, 40°, 0° and their negatives.
 * leftToRight alone starts the cards at 90° with targets running from 90° down to -90°;
 * rightToLeft alone starts them at -90° with the order reversed. Both flags start them flat with
 * the left-to-right targets. With neither flag set no card is touched and every target stays at
 * 0°.
 */
using UnityEngine;

public class PeacockFeathersEffect : MonoBehaviour {

    [Header("Object References.")]
    public Transform[] cardObjects;
    public float RotationSpeed = 2f;

    public bool leftToRight;
    public bool rightToLeft;

    private float[] cardObjectsRot;
    private Quaternion[] toRotations;

    private float rotZ1 = 90f;
    private float rotZ2 = 65f;
    private float rotZ3 = 40f;

    void Start()
    {
        // The arrays take cardObjects' length, but when a flag is set indexes 0 to 6 are written
        // directly, so fewer than seven cards throws here and cards past the seventh keep a 0°
        // target.
        cardObjectsRot = new float[cardObjects.Length];
        toRotations = new Quaternion[cardObjects.Length];

        if (leftToRight && !rightToLeft)
        {
            cardObjectsRot[0] = rotZ1;
            cardObjectsRot[1] = rotZ2;
            cardObjectsRot[2] = rotZ3;
            cardObjectsRot[3] = 0f;
            cardObjectsRot[4] = -rotZ3;
            cardObjectsRot[5] = -rotZ2;
            cardObjectsRot[6] = -rotZ1;
            foreach(Transform card in cardObjects)
            {
                card.gameObject.transform.rotation = Quaternion.Euler(0, 0, rotZ1);
            }
        }

        if (rightToLeft && !leftToRight)
        {
            cardObjectsRot[0] = -rotZ1;
            cardObjectsRot[1] = -rotZ2;
            cardObjectsRot[2] = -rotZ3;
            cardObjectsRot[3] = 0f;
            cardObjectsRot[4] = rotZ3;
            cardObjectsRot[5] = rotZ2;
            cardObjectsRot[6] = rotZ1;

            foreach (Transform card in cardObjects)
            {
                card.gameObject.transform.rotation = Quaternion.Euler(0, 0, -rotZ1);
            }
        }

        if (leftToRight && rightToLeft)
        {
            foreach (Transform card in cardObjects)
            {
                card.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0f);
            }
            cardObjectsRot[0] = rotZ1;
            cardObjectsRot[1] = rotZ2;
            cardObjectsRot[2] = rotZ3;
            cardObjectsRot[3] = 0f;
            cardObjectsRot[4] = -rotZ3;
            cardObjectsRot[5] = -rotZ2;
            cardObjectsRot[6] = -rotZ1;
        }

        for (int i = 0; i < cardObjectsRot.Length; i++)
        {
            toRotations[i] = Quaternion.Euler(0, 0, cardObjectsRot[i]);
        }
    }


    void Update()
    {
    }
    
}
