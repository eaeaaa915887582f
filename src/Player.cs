/*
 * Moves the knife forward every physics step and reacts to trigger tags: slices are cut and
 * scored, desks cost the combo, metal breaks the knife and loses, and the finish wins.
 * ScoreManager's rage events switch the animation speed and the blur. The public knife and revive
 * methods are entry points for other objects, and Revive undoes Break.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using Debug = UnityEngine.Debug;

public class Player : MonoBehaviour {
    public enum DeathType
    {
        Animation = 0,
        BreakKnife = 1
    }

    public InputField m_text;

    [SerializeField] DeathType deathType;

    [Header("Components")]
    [SerializeField] Knife myKnife;
    [SerializeField] Animator anim;
    [SerializeField] SpriteRenderer blurEffect;
    [SerializeField] Collider knifeCollider;
    [SerializeField] Rigidbody rb;

    [SerializeField] float maxSpeed = 3;
    [SerializeField] ParticleSystem sliceParticles = new ParticleSystem();

    float speed;
    
    bool isSlicing;

    SliceableData lastSliceData;

    bool rage;
    Generator generator;

    public GameObject hud;
    public GameObject gamePlay;
    public GameObject menu;
    public bool StaticFirstTouch = true;
    
    void Start() {
        // Speed is set to zero on a break or finish and restored to maxSpeed by Revive.
        speed = maxSpeed;
        anim.SetFloat("Slicing Speed", 0.8f);
        if (blurEffect!=null)
        {
            blurEffect.enabled = false;
        }

        // ScoreManager must already exist here, because its Instance is set in its own Awake.
        ScoreManager.Instance.OnRageMode += RageModeHandle;
        generator = FindObjectOfType<Generator>();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Finish();
            // Pressing F on the keyboard finishes the level as a win, the same as reaching the
            // Finish trigger.
            GameManager.Instance.GameOver(true);
        }
    }

    void FixedUpdate() {
        if (generator.m_Type == GeneratorType.Musical) {
            // Advances speed units per second along world forward, scaled by the fixed step.
            rb.MovePosition(transform.position + (Vector3.forward * speed) * Time.fixedDeltaTime);
            }
        else
        rb.MovePosition(transform.position + (Vector3.forward * speed) * Time.fixedDeltaTime);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Slice")
        {
            Cut(other.gameObject);
        }
        else if(other.tag == "Desk") {
            Hit();

            // Desk hits only cost the combo; metal ends the run.
            Vibrate.VibrateByTime(300);
        }
        else if(other.tag == "Metal")
        {
            Break();
            Vibrate.VibrateByTime(300);
        }
        else if (other.tag == "Finish") {
            Finish();
            GameManager.Instance.GameOver(true);
            // Disabled so that the finish trigger cannot fire a second win.
            other.gameObject.SetActive(false);
        }
    }

    void RageModeHandle(bool active) {
        

        if (active)
        {
            if (!rage)
            {
                anim.SetFloat("Slicing Speed", 1.2f);
                if (blurEffect != null)
                {
                    blurEffect.enabled = true;
                }
                rage = true;
            }
                
        }
        else
        {
            if (rage)
            {
                if (blurEffect != null)
                {
                    blurEffect.enabled = false;
                }
                anim.SetFloat("Slicing Speed", 0.8f);
                rage = false;
            }
        }
    }

    void Cut (GameObject slice) {
        // Retagging stops the same piece from triggering another cut.
        slice.tag = "Sliced";

        var rb = slice.GetComponent<Rigidbody>();
        // The data comes from the Sliceable on the piece's parent, so every piece needs a parent
        // that holds one.
        var sliceable = slice.transform.parent.GetComponent<Sliceable>();

        rb.isKinematic = false;
        rb.useGravity = true;

        // The freed piece is thrown upward at 3 to 10 units per second with a random spin.
        rb.velocity = Vector3.up * UnityEngine.Random.Range(3f, 10f);
        rb.angularVelocity = new Vector3(UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(-60f, 60f));

        // The particle colors change only when the food type differs from the last cut.
        if (lastSliceData == null || (lastSliceData != null && lastSliceData != sliceable.Data))
        {
            var main = sliceParticles.main;
            main.startColor = new ParticleSystem.MinMaxGradient(sliceable.Data.colorA, sliceable.Data.colorB);
        }

        lastSliceData = sliceable.Data;

        sliceParticles.Play();

        // The combo is a multiplier: a slice at xN adds N.
        ScoreManager.Instance.Score += ScoreManager.Instance.Combo;

        LevelAim.Instance.AddPoints(sliceable.Data);
    }

    void Hit () {
        anim.SetTrigger("Hit");
        CameraShake.Instance.Shake(0.5f);

        if (blurEffect != null)
        {
            blurEffect.enabled = false;
        }
        // Any desk hit drops the combo back to x1 and stops rage.
        ScoreManager.Instance.ResetCombo();
        Singleton<SoundManager>.Instance.PlayHit();
    }

    void Break () {
        speed = 0;

        anim.SetTrigger("Hit");
        CameraShake.Instance.Shake(0.5f);

        // A BreakKnife death stops the animator and swaps in the broken knife; otherwise clearing
        // the Alive parameter plays a death animation.
        if (deathType == DeathType.BreakKnife)
        {
            anim.enabled = false;
            if (myKnife == null)
            {
                myKnife = GetComponentInChildren<Knife>();
            }

            myKnife.Break();
            if (blurEffect != null)
            {
                blurEffect.enabled = false;
            }

        }
        else
        {
            anim.SetBool("Alive", false);
        }

        // The loss is reported for either death type, and GameManager shows the lost screen after
        // its delay.
        GameManager.Instance.GameOver(false);
        Singleton<SoundManager>.Instance.PlayLose();
    }
    
    void DeactivateKnife () {
        knifeCollider.enabled = false;
    }

    public void ActivateKnife () {
        knifeCollider.enabled = true;
        // The collider stays on for a tenth of a second per call, giving each activation a short
        // cutting window.
        Invoke("DeactivateKnife", 0.1f);
    }

    public void Revive()
    {
        if (myKnife == null)
        {
            myKnife = GetComponentInChildren<Knife>();
        }
        // Restores everything Break changed: the knife model, the animator, the speed and the
        // Alive flag.
        myKnife.Revive();
        anim.enabled = true;
        speed = maxSpeed;
        anim.SetBool("Alive", true);
    }

    public void Finish() {
        anim.SetTrigger("Finish");
        speed = 0;
    }

    public void FinishShake()
    {
        CameraShake.Instance.Shake(0.2f);
    }

    public void KnifeDown()
    {
        if (StaticFirstTouch)
        {
            // On the first touch only, this shows the HUD and closes the menu.
            hud.gameObject.SetActive(true);
            menu.GetComponent<Animator>().SetTrigger("Close");
            this.StaticFirstTouch = false;
            
        }
        this.isSlicing = true;
        anim.SetBool("Slice", isSlicing);
        if (ScoreManager.Instance.Rage && blurEffect != null)
        {
            blurEffect.enabled = true;
        }
    }

    public void KnifeUp()
    {
        
        this.isSlicing = false;
        anim.SetBool("Slice", isSlicing);
        if (blurEffect != null)
        {
            blurEffect.enabled = false;
        }
    }
    public void KnifeDownVib()
    {
        print("KnifeDown");
        Vibrate.VibrateByTime(20);
    }
}
