/*
 * Fires a one-time set of scene effects the first time a collider tagged "Player" enters this
 * trigger. selectFeature picks the main action: play the target's animation, hide the target after
 * a delay, or add rigidbodies to a list of objects after a delay. The particle and camera-shake
 * effects run with any mode, gated only by their own settings. The triggered flag blocks repeats
 * until ResetOnce clears it, which also reverses the animation and hides the particle object.
 */
using System.Collections;
using UnityEngine;

public class TriggerEvent : MonoBehaviour
{
    public enum SelectFeature
    {
        playAnimation,
        HideGameObject,
        onlyParticle,
        addPhysics
    }

    public SelectFeature selectFeature;

    public Transform target;

    private Animation _animation;

    public bool cameraShake;

    public float shakedelay;

    private bool triggered;

    public HideObject _hideObject;

    public ParticleEffect _particleEffect;

    public ApplyPhysics _applyPhysics;

    public PlayAnimation _playAnimation;

    private void Awake()
    {
    }

    private void Start()
    {
        // The Animation is cached only in playAnimation mode, and OnTriggerEnter and ResetOnce
        // touch _animation only under the same mode check.
        if (selectFeature == SelectFeature.playAnimation)
        {
            _animation = target.GetComponent<Animation>();
        }
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player" && !triggered)
        {
            // Set before any effect starts, so any later overlap does nothing until ResetOnce
            // runs.
            triggered = true;
            if (selectFeature == SelectFeature.playAnimation)
            {
                _animation.enabled = true;
                _animation.Play("Take 001");
                _animation["Take 001"].speed = 1f;
            }
            else if (selectFeature == SelectFeature.HideGameObject)
            {
                StartCoroutine(ObjectHide());
            }
            // Not tied to a mode: every mode, onlyParticle included, shows the particle when this
            // reference is assigned and not destroyed.
            if (_particleEffect.particelEffect)
            {
                StartCoroutine(EnableParticle());
            }
            if (cameraShake)
            {
                StartCoroutine(ShakeCamera());
            }
            if (selectFeature == SelectFeature.addPhysics)
            {
                StartCoroutine(EnablePhysics());
            }
        }
    }

    private IEnumerator ObjectHide()
    {
        yield return new WaitForSeconds(_hideObject.hide_delay);
        target.gameObject.SetActive(false);
    }

    private IEnumerator EnablePhysics()
    {
        yield return new WaitForSeconds(_applyPhysics.physicsDelay);
        for (int i = 0; i < _applyPhysics.physicsObjects.Length; i++)
        {
            // After physicsDelay, each listed object gets a new Rigidbody with gravity switched
            // on.
            _applyPhysics.physicsObjects[i].AddComponent<Rigidbody>();
            _applyPhysics.physicsObjects[i].GetComponent<Rigidbody>().useGravity = true;
        }
    }

    private IEnumerator EnableParticle()
    {
        yield return new WaitForSeconds(_particleEffect.particleDelay);
        _particleEffect.particelEffect.gameObject.SetActive(true);
    }

    private void OnBecameInvisible()
    {
    }

    private IEnumerator ShakeCamera()
    {
        yield return new WaitForSeconds(shakedelay);
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(1f, 1.25f, 1f), "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.linear));
    }

    private void ResetOnce()
    {
        triggered = false;
        if (selectFeature == SelectFeature.playAnimation)
        {
            _animation.Play("Take 001");
            // A speed of -1 plays the clip backwards, undoing the forward play at speed 1 from
            // OnTriggerEnter.
            _animation["Take 001"].speed = -1f;
        }
        if (_particleEffect.particelEffect)
        {
            _particleEffect.particelEffect.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
    }
}
