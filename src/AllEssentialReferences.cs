using UnityEngine;

public class AllEssentialReferences : MonoBehaviour {


    public static AllEssentialReferences instance;


    public Transform startPoint;
    public Touchpad touchpad;

    [Space]
    public Transform helpHand;
    public Transform mainCamera;
    public Transform winEffectPrefab;
    
  



    void Awake()
    {
        // The last instance to wake wins; other scripts reach these references through this static
        // field.
        instance = this;
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
