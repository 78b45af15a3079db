/*
 * Side sensor of a rock that tells its RockController whether something solid or a normal monster
 * is beside it. Solid tags drive IsStackHorizontal and MonsterNormal drives IsStackCharacter. On
 * entry it subscribes to that monster's onDead, so the flag is cleared if the monster dies, and it
 * unsubscribes on exit.
 */
using UnityEngine;

public class RockRightCheckController : MonoBehaviour {

    public RockController rockController;
    public string targetName;

    private MonsterController.OnDead onMonsterDead;

    private void Awake() {
        // One delegate is created here and reused for both the subscribe and the unsubscribe in
        // Register.
        this.onMonsterDead = (mons) => {
            rockController.IsStackCharacter = false;
        };
    }

    void OnTriggerEnter2D(Collider2D col) {
        
        // The same tag set is used in all three handlers, so enter and stay set the flag that exit
        // clears.
        if(col.gameObject.tag == "Rock2x" || col.gameObject.tag == "Rock" || col.gameObject.tag == "Block" || col.gameObject.tag == "SlopeDown" || col.gameObject.tag == "SlopeUp"){
            rockController.IsStackHorizontal = true;
        }else if(col.gameObject.tag == "MonsterNormal"){
            rockController.IsStackCharacter = true;
            this.Register(col.gameObject, true);
        }
    }    

    void OnTriggerStay2D(Collider2D col) {
        if(col.gameObject.tag == "Rock2x" || col.gameObject.tag == "Rock" || col.gameObject.tag == "Block" || col.gameObject.tag == "SlopeDown" || col.gameObject.tag == "SlopeUp"){
                
            rockController.IsStackHorizontal = true;
            // Only written here; holds the name of the last solid object seen in a stay event.
            this.targetName = "stay = " + col.gameObject.name;
        }else if(col.gameObject.tag == "MonsterNormal"){
            rockController.IsStackCharacter = true;
        }
    }

    void OnTriggerExit2D(Collider2D col) {

        if(col.gameObject.tag == "Rock2x" || col.gameObject.tag == "Rock" || col.gameObject.tag == "Block" || col.gameObject.tag == "SlopeDown" || col.gameObject.tag == "SlopeUp"){
            rockController.IsStackHorizontal = false;
        }else if(col.gameObject.tag == "MonsterNormal"){
            rockController.IsStackCharacter = false;
            this.Register(col.gameObject, false);
        }
    }

    private void Register(GameObject go, bool value){
        var mons = go.GetComponent<MonsterController>();
        // Objects without a MonsterController are ignored.
        if(mons != null){
            if(value){
                mons.onDead += this.onMonsterDead;
            }else{
                mons.onDead -= this.onMonsterDead;
            }
        } 
    }
}
