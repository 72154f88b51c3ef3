using UnityEngine;

/* This class handles the animation clips.
 * The player blinks and the bikes tires rotate.
 * It is attached to the character player
 */ 
public class AnimationHandling : MonoBehaviour {


    //Hold a reference to the animation component
    Animation anim;

    /// <summary>
    /// Both stay null unless leftRightAnimation is set at Start.
    /// </summary>
    AnimationState leanLeft;
    AnimationState leanRight;

    float forwardSteer = 0;
    float inputSteer = 0;
    float duration = 0;

    float forwardAnimTime = 0;
    float backwardAnimTime = 0;
    float forwardAnimValue = 0;
    float backwardAnimValue = 0;
    

    float animationSpeed; //Difference between accel and brake

    int dir = 0;

    //These values will control the pace of the main animation
    float initialAnimSpeed;
    float MAX_ANIMATION_SPEED;
    float accel;
    float timeAccel;


    //Controls wether to play both left and right animations
    public bool leftRightAnimation = false;

    bool isMobile;

	// Use this for initialization
	void Start () {
        // Needs an Animation component with a RIDING clip, plus LEFT and RIGHT clips when
        // leftRightAnimation is set.
        anim = GetComponent<Animation> ();

        // Update checks the same flag, so turning it on after Start would read lean states that
        // were never fetched.
        if (leftRightAnimation) {
            leanLeft = anim ["LEFT"];
            leanRight = anim ["RIGHT"];

            // Layer 10 sits above RIDING on the default layer 0, so the leans apply over the
            // riding pose.
            leanLeft.layer = 10;
            leanRight.layer = 10;
            //Blendmode determines how the leans mix with the riding animation
            //Additive adds the lean on top of the riding pose
            leanLeft.blendMode = AnimationBlendMode.Additive;
            leanRight.blendMode = AnimationBlendMode.Additive;

            //ClampForever keeps the state alive so normalizedTime can seek the lean pose
            leanLeft.wrapMode = WrapMode.ClampForever;
            leanRight.wrapMode = WrapMode.ClampForever;

            //By enabling a state as a weight to zero, starts playing it
            leanRight.enabled = true;
            leanLeft.enabled = true;

            //Weight determines how big an impact it has on the overall pose and animation
            leanRight.weight = 10f;
            leanLeft.weight = 10f;
        }

        //Initalize these values
		MAX_ANIMATION_SPEED = 1f;
		initialAnimSpeed = 0.25f;
		accel = 0.1f;
		timeAccel = 4f;

        animationSpeed = initialAnimSpeed;
        // Set before Play so the loop begins at quarter speed; nothing here raises it afterwards.
        anim["RIDING"].speed = initialAnimSpeed;// need to start the animation at a all times
        // Looping keeps RIDING running for the whole ride instead of stopping on its last frame.
        anim["RIDING"].wrapMode = WrapMode.Loop;
        anim.Play("RIDING");

        isMobile = Application.isMobilePlatform;
    }


    void Update() {

        if (leftRightAnimation) {
            inputSteer = Input.GetAxis("Horizontal");
            // The axis runs -1 to 1 and seeks the clips rather than playing them; e.g. 0.4 puts
            // RIGHT at 40% of its length and gives LEFT -0.4.
            leanLeft.normalizedTime = -inputSteer;
            leanRight.normalizedTime = inputSteer;
        }
    }
}


/* Notes on Playback parameters
 * 
 * AnimationState.speed : How fast the animation is played.  Users have control over this and not unity directly
 * 
 * Normalized speed allows you to  Playing an animation at normalizedSpeed==0.5 results to playing the animation in half the speed. 
 * Setting it to negative plays the animation backwards
 * 
 * Speed vs normalizedspeed: Setting speed will start playback. 
 * The difference between setting speed and setting normalizedSpeed is that setting speed will start playback while setting normalizedSpeed 
 * won't.
 * Which means that if you may need to assign Speed to ensure a specific direction of the animation play
 * 
 * normalizedTime: You can seek animations using normalizedTime. A normalizedTime of 0 corresponds to the beginning of the animation 
 * while normalizedTime of 1 corresponds to the end. normalizedTime can be greater than 1 if the animation has been played more than once
 * 
 * 
 *BLEND METHODS
 * 
 * WeightedBlend: Blending adjusts the animation to the weighted average positions of all other animations affecting the character part.
 * 
 * Additive blending does not perform weighted average blending. Instead, it adds the animation on top of other animations. 
 * Character parts that are affected by additive animations does not get blend weights normalized. Character parts that are not affected by 
 * any other animations are not affected.
 * EX: walk animation is playing on the whole body, "big punch" additive animation is playing on the upper body, the final body position 
 * will be walk pose overridden by the "big punch" pose in the upper body.
 * EX: animation adding recoil to the arm when a gun is fired is usually additive.
 * EX: animation adding breathing motion to a body or facial animations on top of main animation are usually additive.
 * 
 * Layering: Animation layering allows you to blend animations based on their weight, while giving certain animations a higher priority. 
 * Animations on higher layers receive blending weight from lower layers. Alternatively, you can think of animation layering as though lower 
 * layers are overridden by higher level animations. Higher layers will override lower layers if the animations are applied to the 
 * same bones and have a weight greater than 0.
 */
