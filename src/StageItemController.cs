/*
 * Controls a collectible stage item. It toggles its collider over holes, can be dropped or dragged
 * down with movement paused meanwhile, and on pickup plays a particle effect and a sound before
 * destroying itself. Update skips all checks while a drop is in progress. IsMovable is false
 * during DropStart's 1.5 second wait and during the DragDown tween, and true again when each
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class StageItemController : MonoBehaviour {

    public Transform collideCheck;
    public GameObject particlePrefab;
    public StageItemType type;

    public bool IsMovable{ get; set;}
    public bool IsGotten { get; protected set; }

    protected bool isDroppin = false;
    protected GameObject particleGO;
    protected AudioSource audioSrc;

    private void Awake() {
        this.audioSrc = this.gameObject.GetComponent<AudioSource>();
        this.IsMovable = true;
    }

    private void Update() {
        if(this.isDroppin == true){
            return;
        }

        // Only the Hole and HoleHit layers are tested at the collideCheck point.
        var mask = (1 << LayerMask.NameToLayer("Hole")) + (1 << LayerMask.NameToLayer("HoleHit"));
        var cols = Physics2D.OverlapPointAll(this.collideCheck.position, mask);
        // When several colliders overlap, the last one handled decides the collider state.
        foreach(var col in cols)
        {
            switch (col.tag)
            {
                case "Hole":
                {
                    var hole = col.gameObject;
                    if(hole != null){

                        var holeController = hole.GetComponent<HoleController>();
                        if(holeController != null){
                            // A hole in HIT status disables the item's collider, an EMPTY one
                            // enables it, and any other status leaves it unchanged.
                            if(holeController.status == HoleStatus.HIT){
                                this.collider2D.enabled = false;
                            }else if(holeController.status == HoleStatus.EMPTY){
                                this.collider2D.enabled = true;
                            }
                        }
                    }
                    break;
                }
                case "HoleHit":
                    this.collider2D.enabled = true;
                    break;
            }
        }
        // With nothing under the point, the collider is enabled again.
        if(cols.Length == 0){
            this.collider2D.enabled = true;
        }
    }

    public void DropStart(){
        this.isDroppin = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.IsMovable = false;
        StartCoroutine("_init");
    }

    private IEnumerator _init(){
        yield return new WaitForSeconds(1.5f);
        this.isDroppin = false;
        this.IsMovable = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void DragDown() {
        this.IsMovable = false;
        var posY = 0.45f;
        // iTween sends onComp to this object when the 0.5 second easeInBack move to y 0.45 ends,
        // which restores IsMovable.
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "y", posY,
            "time", 0.5f,
            "oncomplete", "onComp",
            "easetype", iTween.EaseType.easeInBack
        ));
    }

    private void onComp(){
        this.IsMovable = true;
    }

    public void GetItem()
    {
        // The IsGotten guard makes every call after the first do nothing.
        if(!IsGotten){
            IsGotten = true;

            var col = this.gameObject.GetComponent<BoxCollider2D>();
            col.enabled = false;
            this.gameObject.renderer.enabled = false;

            Vector3 particlePosition = this.gameObject.transform.position;
            particlePosition.z = 1f;
            this.particleGO = Instantiate(this.particlePrefab, particlePosition, Quaternion.identity) as GameObject;
            this.particleGO.GetComponent<ParticleSystem>().Play();

            // Types other than these three play no sound.
            switch(this.type){
                case StageItemType.ITEM_ENRGYBALL:
                SoundDataManager.Instance.PlayGetEnergyBall(this.audioSrc);
                break;

                case StageItemType.ITEM_KAKERA:
                SoundDataManager.Instance.PlayGetKakera(this.audioSrc);
                break;

                case StageItemType.ITEM_COIN:
                SoundDataManager.Instance.PlayGetTanpopo(this.audioSrc);
                break;
            }
            StartCoroutine(KillObject());
        }
    }

    private IEnumerator KillObject(){
        yield return new WaitForSeconds(0.6f);
        Destroy(this.particleGO);
        Destroy(this.gameObject);
    }
}
