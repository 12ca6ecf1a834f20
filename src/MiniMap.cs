/*
 * Each physics step slides this object to the x of the object named "CameraContainer", truncated
 * to a whole number, while keeping its own y, so its child detectors follow that object along x.
 * It then reads the OnBlock flag from the MapColDetect on each of its children 0 to 27 into LNode0
 * to LNode27, and makes child i of the object named "MiniMap" active exactly when LNode i is true.
 * Both objects are looked up by name every step, and the two child lists are paired purely by
 * index.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    /// <summary>
    /// Whole-number x of the camera container, rewritten every step before use, so a value set from
    /// outside lasts at most until the next step.
    /// </summary>
    public int DisTracker;
    /// <summary>
    /// Found by name each step rather than cached, so it follows whichever object currently answers
    /// to "MiniMap".
    /// </summary>
    private GameObject Map;
    /// <summary>
    /// LNode0 to LNode27 hold one flag per detector child, by child index; each is overwritten
    /// every step, so they only report state and cannot drive the display.
    /// </summary>
    public bool LNode0;
    public bool LNode1;
    public bool LNode2;
    public bool LNode3;
    public bool LNode4;
    public bool LNode5;
    public bool LNode6;
    public bool LNode7;
    public bool LNode8;
    public bool LNode9;
    public bool LNode10;
    public bool LNode11;
    public bool LNode12;
    public bool LNode13;
    public bool LNode14;
    public bool LNode15;
    public bool LNode16;
    public bool LNode17;
    public bool LNode18;
    public bool LNode19;
    public bool LNode20;
    public bool LNode21;
    public bool LNode22;
    public bool LNode23;
    public bool LNode24;
    public bool LNode25;
    public bool LNode26;
    public bool LNode27;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // The int cast truncates toward zero, so x = 12.8 gives 12 and x = -3.6 gives -3; the map
        // moves in one-unit jumps rather than smoothly.
        DisTracker = (int)GameObject.Find("CameraContainer").gameObject.transform.position.x;
        Map = GameObject.Find("MiniMap");
        Vector2 _Position;
        _Position.x = DisTracker;
        _Position.y = gameObject.transform.position.y;
        // Assigning a Vector2 to transform.position sets z to 0, so any z this object had in the
        // scene is dropped on the first step.
        gameObject.transform.position = _Position;

        //this might be the most slapdash way to do this, but it works. would prefer to send these through a prefab or something but im afraid it risks breaking the code.
        LNode0 = gameObject.transform.GetChild(0).gameObject.GetComponent<MapColDetect>().OnBlock;
        // Child order, not name, binds each detector: child 1 of this object feeds LNode1, which
        // later switches child 1 of Map, so reordering either hierarchy remaps markers.
        LNode1 = gameObject.transform.GetChild(1).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode2 = gameObject.transform.GetChild(2).gameObject.GetComponent<MapColDetect>().OnBlock;
        // OnBlock is set when a "Front"-tagged collider enters that child's trigger and cleared
        // only when its count of such overlaps drops back to zero.
        LNode3 = gameObject.transform.GetChild(3).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode4 = gameObject.transform.GetChild(4).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode5 = gameObject.transform.GetChild(5).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode6 = gameObject.transform.GetChild(6).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode7 = gameObject.transform.GetChild(7).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode8 = gameObject.transform.GetChild(8).gameObject.GetComponent<MapColDetect>().OnBlock;
        // Trigger callbacks run after FixedUpdate in Unity's physics step, so these flags describe
        // overlaps from the previous step, one step behind the move made above.
        LNode9 = gameObject.transform.GetChild(9).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode10 = gameObject.transform.GetChild(10).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode11 = gameObject.transform.GetChild(11).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode12 = gameObject.transform.GetChild(12).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode13 = gameObject.transform.GetChild(13).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode14 = gameObject.transform.GetChild(14).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode15 = gameObject.transform.GetChild(15).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode16 = gameObject.transform.GetChild(16).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode17 = gameObject.transform.GetChild(17).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode18 = gameObject.transform.GetChild(18).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode19 = gameObject.transform.GetChild(19).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode20 = gameObject.transform.GetChild(20).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode21 = gameObject.transform.GetChild(21).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode22 = gameObject.transform.GetChild(22).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode23 = gameObject.transform.GetChild(23).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode24 = gameObject.transform.GetChild(24).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode25 = gameObject.transform.GetChild(25).gameObject.GetComponent<MapColDetect>().OnBlock;
        LNode26 = gameObject.transform.GetChild(26).gameObject.GetComponent<MapColDetect>().OnBlock;
        // Index 27 is the last read; children past it are ignored, and if this object has fewer
        // than 28 children GetChild throws and the marker pass below never runs for that step.
        LNode27 = gameObject.transform.GetChild(27).gameObject.GetComponent<MapColDetect>().OnBlock;


        //this puts a sprite over a node that has been blocked
        if(LNode0 == false){
            // Together the two branches amount to SetActive(LNode0): marker 0 shows exactly when
            // detector 0 is blocked.
            Map.transform.GetChild(0).gameObject.SetActive(false);
        }else{
            // Set every step, so a marker hidden or shown by other code is put back to match its
            // flag on the next step.
            Map.transform.GetChild(0).gameObject.SetActive(true);
        }
        if(LNode1 == false){
            // Deactivating a marker also hides any children under it, since SetActive applies to
            // the whole subtree.
            Map.transform.GetChild(1).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(1).gameObject.SetActive(true);
        }
        if(LNode2 == false){
            Map.transform.GetChild(2).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(2).gameObject.SetActive(true);
        }
        if(LNode3 == false){
            Map.transform.GetChild(3).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(3).gameObject.SetActive(true);
        }
        if(LNode4 == false){
            Map.transform.GetChild(4).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(4).gameObject.SetActive(true);
        }
        if(LNode5 == false){
            Map.transform.GetChild(5).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(5).gameObject.SetActive(true);
        }
        if(LNode6 == false){
            Map.transform.GetChild(6).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(6).gameObject.SetActive(true);
        }
        if(LNode7 == false){
            Map.transform.GetChild(7).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(7).gameObject.SetActive(true);
        }
        if(LNode8 == false){
            Map.transform.GetChild(8).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(8).gameObject.SetActive(true);
        }
        // Map needs at least 28 children as well; a shorter list makes GetChild throw partway
        // through, leaving later markers unchanged for that step.
        if(LNode9 == false){
            Map.transform.GetChild(9).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(9).gameObject.SetActive(true);
        }
        if(LNode10 == false){
            Map.transform.GetChild(10).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(10).gameObject.SetActive(true);
        }
        if(LNode11 == false){
            Map.transform.GetChild(11).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(11).gameObject.SetActive(true);
        }
        if(LNode12 == false){
            Map.transform.GetChild(12).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(12).gameObject.SetActive(true);
        }
        if(LNode13 == false){
            Map.transform.GetChild(13).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(13).gameObject.SetActive(true);
        }
        if(LNode14 == false){
            Map.transform.GetChild(14).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(14).gameObject.SetActive(true);
        }
        if(LNode15 == false){
            Map.transform.GetChild(15).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(15).gameObject.SetActive(true);
        }
        if(LNode16 == false){
            Map.transform.GetChild(16).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(16).gameObject.SetActive(true);
        }
        if(LNode17 == false){
            Map.transform.GetChild(17).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(17).gameObject.SetActive(true);
        }
        if(LNode18 == false){
            Map.transform.GetChild(18).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(18).gameObject.SetActive(true);
        }
        if(LNode19 == false){
            Map.transform.GetChild(19).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(19).gameObject.SetActive(true);
        }
        // Each block repeats the same test with a new index; adding a node means a new field, a
        // new read above and a new block here, all with the same index.
        if(LNode20 == false){
            Map.transform.GetChild(20).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(20).gameObject.SetActive(true);
        }
        if(LNode21 == false){
            Map.transform.GetChild(21).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(21).gameObject.SetActive(true);
        }
        if(LNode22 == false){
            Map.transform.GetChild(22).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(22).gameObject.SetActive(true);
        }
        if(LNode23 == false){
            Map.transform.GetChild(23).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(23).gameObject.SetActive(true);
        }
        if(LNode24 == false){
            Map.transform.GetChild(24).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(24).gameObject.SetActive(true);
        }
        if(LNode25 == false){
            Map.transform.GetChild(25).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(25).gameObject.SetActive(true);
        }
        if(LNode26 == false){
            Map.transform.GetChild(26).gameObject.SetActive(false);
        }else{
            Map.transform.GetChild(26).gameObject.SetActive(true);
        }
        if(LNode27 == false){
            Map.transform.GetChild(27).gameObject.SetActive(false);
        }else{
            // Last marker; Map children past index 27 are never touched by this script and keep
            // whatever active state they had.
            Map.transform.GetChild(27).gameObject.SetActive(true);
        }

    }
}
