/*
 * Trigger sensor under a rock that decides whether the rock stands on something and, if that
 * support is another rock, which one. Trigger enter and stay events set isGround and placementType
 * from the touched object's tag. Exit and OnTheAir clear them, and CheckGround polls the physics
 * layers when the trigger state says airborne. The owning RockController reads the ground state
 * through CheckGround each frame and uses placeRock with its own prePlaceX and prePlaceY to follow
 * a supporting rock.
 */
using UnityEngine;

public class RockBottomCheckController : MonoBehaviour {

    public RockController rockCotroller;
    public Transform bottomCheck;
    public GameObject targetObj;
    public bool isGround = true;
    public GroundType placementType = GroundType.NONE;

    void OnTriggerEnter2D(Collider2D col) {
        HandleCollider(col);
    }    

    void OnTriggerStay2D(Collider2D col) {
        HandleCollider(col);
    }

    void OnTriggerExit2D(Collider2D col) {
        // While resting on a rock, only leaving an object on layer 10 (the layer RockController
        // gives rocks) clears the state; otherwise any exit does.
        if(this.placementType == GroundType.ROCK){
            if(col.gameObject.layer == 10){
                this.placementType = GroundType.NONE;
                this.placeRock = null;
                this.isGround = false;
            }
        }else{
            this.placementType = GroundType.NONE;
            this.placeRock = null;
            this.isGround = false;
        }
        
    }

    public GameObject placeRock { get; private set;}

    /// <summary>
    /// Only ever turns isGround on; clearing it is left to the exit handler and OnTheAir.
    /// </summary>
    public bool CheckGround(){
        if(this.isGround == false){
            var checkGround = false;
            // The two layer bits are distinct, so adding them works as a bitwise OR.
            var mask = (1 << LayerMask.NameToLayer("Floor")) + (1 << LayerMask.NameToLayer("Rock"));
            var cols = Physics2D.OverlapPointAll(this.bottomCheck.position, mask);
            foreach(var col in cols)
            {
                var tag = col.tag;
                if( tag == "SlopeDown" || tag == "Hole" || tag == "Block" || tag == "Rock" || tag == "Rock2x" )
                {
                    checkGround = true;
                }
            }
            if(checkGround == true){
                this.isGround = true;
            }
        }
        return this.isGround;
    }

    public void OnTheAir(){
        this.isGround = false;
        this.placeRock = null;
        this.placementType = GroundType.NONE;
    }

    void HandleCollider(Collider2D col)
    {
        switch (col.gameObject.tag)
        {
            case "Rock":
            case "Rock2x":
            {
                var rockController = col.gameObject.GetComponent<RockController>();
                // Counts as grounded only if the rock below is itself grounded, so a falling rock
                // gives no support.
                this.isGround = rockController.isGrounded;
                if(this.isGround == true){
                    if(this.placeRock == null){
                        this.placeRock = col.gameObject;
                        // Seeds the owner's previous position with the support's position, so the
                        // first FixedUpdate delta is zero.
                        if(this.placementType != GroundType.ROCK){
                            rockCotroller.prePlaceX = this.placeRock.transform.position.x;
                            rockCotroller.prePlaceY = this.placeRock.transform.position.y;
                        }
                    }
                    this.placementType = GroundType.ROCK;
                }
                break;
            }

            case "Block":
            case "Hole":
            {
                this.isGround = true;
                this.placementType = GroundType.BLOCK;
                break;
            }
        }
        // Recorded for every trigger, whatever its tag.
        this.targetObj = col.gameObject;
    }

    public enum GroundType
    {
        BLOCK,
        ROCK,
        NONE
    }
}
