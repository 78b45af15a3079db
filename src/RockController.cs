/*
 * Drives a pushable rock. It keeps the rock moving only vertically under physics, tracks landing
 * and falling through its RockBottomCheckController, rides along with a rock it rests on, and runs
 * a timed break sequence. Update polls the ground state, plays a landing sound on the change from
 * air to ground, and flags horizontal blocking at slopes; FixedUpdate copies the support rock's
 * movement. BreakeStart starts a chain of two coroutines that ends in destroying the object.
 */
using UnityEngine;
using System.Collections;

public class RockController : MonoBehaviour {

    public SsSprite animSprite;
    public RockBottomCheckController bottomCheckArea;
    public RockType type;
    private SsAssetDatabase animDatabase;
    private SsPart animPart;
    public Transform verticalCheck;
    private AudioSource audioSource;
    public Transform slopeCheck;
    private Vector3 vec;
    public RockStatus status = RockStatus.STATUS_OK;
    private bool pIsGrounded = true;

    public bool isGrounded { get; private set;}

    public float prePlaceX { get; set;}
    public float prePlaceY { get; set;}

    private void Awake() {
        this.audioSource = this.GetComponent<AudioSource>();
        this.animDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase(AnimationCacheManager.ANIM_EFFECT);
        status = RockStatus.STATUS_OK;
        prePlaceX = 0;
        prePlaceY = 0;
        // pIsGrounded starts true, so no landing sound plays on the first frame.
        this.pIsGrounded = this.isGrounded = true;
        Vector3 loc = this.gameObject.transform.position;
        loc.z = 4f;
        this.gameObject.transform.position = loc;
        // Layer 10 and the Rock or Rock2x tag are what the bottom and side checks of other rocks
        // look for.
        this.gameObject.layer = 10;
        if(this.type == RockType.TYPE_NORMAL){
            this.gameObject.tag = "Rock";
        }else{
            this.gameObject.tag = "Rock2x";
        }
    }

    public bool IsStackHorizontal { get; set; }
    public bool IsStackCharacter { get; set; }
    /// <summary>
    /// Counts as falling once downward speed reaches 0.5; for example, a y velocity of -0.6 is
    /// falling and -0.3 is not.
    /// </summary>
    public bool IsFalling { get { return this.gameObject.GetComponent<Rigidbody2D>().velocity.y <= -0.5f; } }

    private void Update() {

        this.isGrounded = this.bottomCheckArea.CheckGround();
        if(this.pIsGrounded == false && this.isGrounded == true){
            SoundDataManager.Instance.PlayRockDownSound(this.audioSource);
        }
        // Forces the sensor into its airborne state so CheckGround tests the layers again, and
        // leaves pIsGrounded false so the next landing plays the sound.
        if(this.pIsGrounded == true && this.IsFalling == true){
            this.isGrounded = false;
            this.bottomCheckArea.OnTheAir();
        }

        this.pIsGrounded = this.isGrounded;

        // Zeroing x velocity and spin each frame leaves only vertical physics motion; sideways
        // moves come from transform changes such as FixedUpdate's.
        Vector3 velocity = new Vector3(0, this.gameObject.rigidbody2D.velocity.y, 0);
        this.gameObject.rigidbody2D.velocity = velocity;
        this.gameObject.rigidbody2D.angularVelocity = 0f;
        var mask = (1 << LayerMask.NameToLayer("Floor")) + (1 << LayerMask.NameToLayer("Rock"));
        var cols = Physics2D.OverlapPointAll(this.slopeCheck.position, mask);
        foreach(var col in cols)
        {
            var tag = col.tag;
            if(tag == "SlopeUp")
            {
                // Only sets the flag; RockRightCheckController's exit handler is what clears it.
                this.IsStackHorizontal = true;
            }
        }
    }

    private void FixedUpdate(){
        if(this.bottomCheckArea.placementType == RockBottomCheckController.GroundType.ROCK &&
         this.bottomCheckArea.placeRock != null){

            var placeX = this.bottomCheckArea.placeRock.transform.position.x;
            var placeY = this.bottomCheckArea.placeRock.transform.position.y;
            // Example: prePlaceX of 2.0 with the support now at 2.5 gives disX -0.5, so this
            // rock's x rises by 0.5, matching its support.
            var disX = prePlaceX - placeX;
            var disY = prePlaceY - placeY;
            prePlaceX = placeX;
            prePlaceY = placeY;
            Vector3 loc = this.gameObject.transform.position;
            loc.x = loc.x - disX;
            loc.y = loc.y - disY;
            this.gameObject.transform.position = loc;
        }
    }


    
    public void BreakeStart(){
        StartCoroutine("waitBreakAnim");
    }

    private IEnumerator waitBreakAnim(){
        yield return new WaitForSeconds(1f);
        // After one second, the rock is hidden and taken out of collisions and physics before the
        // break animation plays.
        this.GetComponent<MeshRenderer>().enabled = false;
        this.GetComponent<BoxCollider2D>().isTrigger = true;
        this.GetComponent<BoxCollider2D>().enabled = false;
        this.GetComponent<Rigidbody2D>().isKinematic = true;

        float targetScale = 0.01f;     //ss5xデフォルト倍率100% = uGuiスプライト倍率0.01
        if(type == RockType.TYPE_LARGE){
            // Large rocks play the effect at twice the scale, 0.02.
            targetScale *= 2f;
        }
        animSprite.transform.localScale = new Vector3(targetScale, targetScale, targetScale);

        animSprite.Animation = animDatabase.GetAnime("Effect_iwabreak_anim_ssa");
        animSprite.PlayCount = 1;
        animSprite.Play();

        StartCoroutine("waitDestroy");
    }

    private IEnumerator waitDestroy(){
        yield return new WaitForSeconds(1.5f);
        // Status changes just before Destroy, 2.5 seconds after BreakeStart; Unity removes the
        // object itself at the end of the frame.
        status = RockStatus.STATUS_BROKEN;
        Destroy(this.gameObject);
    }

}
