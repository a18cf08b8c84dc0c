/*
 * Runs the plane's scripted crash sequence. Init finds child renderers, flames, damage sprites,
 * explosions and smoke by their name suffixes and parks the plane at its start point. After a
 * delay, three tweened path legs follow each other through OnComplete callbacks: the fly-in, a
 * randomized 65-second cruise, and a dive, whose start decides win or loss. Alongside the paths,
 * coroutines fire timed explosions, engine jets, recurring debris and, once two explosions have
 * happened, passengers jumping out as falling egos. The shared triggeredExplosions count sets the
 * debris rate and gates the jumping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DreamPlane : MonoBehaviour {
    

    /// <summary>
    /// Filled in Init from children named WindowPerson&lt;n&gt;, where n/8 gives the row and n%8
    /// the seat, so WindowPerson13 goes to [1,5].
    /// </summary>
    private SpriteRenderer[,] passengers = new SpriteRenderer[3, 8]; // 3 rows, 8 each row
    private SpriteRenderer pilotRenderer;
    public Sprite passengerLookingForward;
    public Sprite passengerLookingOutWindow;

    private JetFlame[] jetFlames = new JetFlame[3];

    /// <summary>
    /// These five arrays share an index: slot i holds the explosion, sound, damage sprite, damage
    /// sound and smoke for one spot on the plane, and TriggerExplosion(i) uses all of them.
    /// </summary>
    private ParticleSystem[] explosions = new ParticleSystem[5];
    private FMODUnity.StudioEventEmitter[] explosionSound = new FMODUnity.StudioEventEmitter[5];
    private SpriteRenderer[] planeDamage = new SpriteRenderer[5];
    private FMODUnity.StudioEventEmitter[] damageSound = new FMODUnity.StudioEventEmitter[5];
    private ParticleSystem[] smokeTrails = new ParticleSystem[5];
    /// <summary>
    /// Maps a passenger row 0-2 to the damage spot its egos come out of, so row 0 jumps from spot
    /// 2.
    /// </summary>
    private int[] damageIndicies = new int[] { 2, 3, 4 };
    /// <summary>
    /// Counts the explosions started so far. SummonExtraDebris uses it as the exclusive upper bound
    /// for its spawn spot and as the divisor of its wait.
    /// </summary>
    private int triggeredExplosions;

    public GameObject[] debrisPrefabs;

    private Queue<DreamDebris> debrisQueue = new Queue<DreamDebris>();
    private List<DreamDebris> activeDebris = new List<DreamDebris>();

    public GameObject FallingEgoPrefab;
    private Queue<FallingEgo> egoQueue = new Queue<FallingEgo>();
    private List<FallingEgo> activeEgos = new List<FallingEgo>();

    private PlaneDreamMiniGame miniGameParent;
    /// <summary>
    /// Which row's passenger jumps next, over 25 jumps: rows 0 and 1 appear 8 times each and row 2
    /// nine times. The last entry fades the pilot instead of a seat, so each row only ever uses its
    /// 8 seats.
    /// </summary>
    private int[] jumpOrder = {0, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 2, 2, 2, 2};
    /// <summary>
    /// Per-row count of passengers who have already jumped, used as the seat index of the next one
    /// to fade.
    /// </summary>
    private int[] jumpCount = new int[3];
    private int totalJumps;



    public void Init(PlaneDreamMiniGame theParent){
        miniGameParent = theParent;
        foreach(Transform child in transform){
            if(child.gameObject.name == "Passengers"){
                foreach(Transform innerChild in child){
                    if(innerChild.gameObject.name.StartsWith("WindowPerson")){
                        int rawIndex = int.Parse(innerChild.gameObject.name.Replace("WindowPerson", string.Empty));
                        int row = rawIndex/8;
                        int seat = rawIndex - (8*row);
                        passengers[row, seat] = innerChild.gameObject.GetComponent<SpriteRenderer>();

                    }
                }
            }else if(child.gameObject.name == "Pilot"){
                pilotRenderer = child.gameObject.GetComponent<SpriteRenderer>();
            }else if(child.gameObject.name == "EngineFires"){
                foreach(Transform innerChild in child){
                    if(innerChild.gameObject.name.StartsWith("JetFlame")){
                        // Remove(0,8) strips the 8-letter JetFlame prefix and leaves the index. A
                        // remainder that is not a number makes int.Parse throw.
                        int theIndex = int.Parse(innerChild.gameObject.name.Remove(0,8));
                        jetFlames[theIndex] = innerChild.gameObject.GetComponent<JetFlame>();
                        jetFlames[theIndex].Init();
                    }
                }
            }else if(child.gameObject.name == "Damage"){
                foreach(Transform innerChild in child){
                    if(innerChild.gameObject.name.StartsWith("PlaneDamage")){
                        // The same prefix stripping is used here with PlaneDamage (11 letters),
                        // Explosion (9) and Smoke (5).
                        int theIndex = int.Parse(innerChild.gameObject.name.Remove(0,11));
                        planeDamage[theIndex] = innerChild.gameObject.GetComponent<SpriteRenderer>();
                        damageSound[theIndex] = innerChild.gameObject.GetComponent<FMODUnity.StudioEventEmitter>();
                        // Damage sprites stay hidden until TriggerExplosion reveals them one
                        // second after their explosion.
                        planeDamage[theIndex].enabled = false;
                    }else if(innerChild.gameObject.name.StartsWith("Explosion")){
                        int theIndex = int.Parse(innerChild.gameObject.name.Remove(0,9));
                        explosions[theIndex] = innerChild.gameObject.GetComponent<ParticleSystem>();
                        explosionSound[theIndex] = innerChild.gameObject.GetComponent<FMODUnity.StudioEventEmitter>();
                    }else if(innerChild.gameObject.name.StartsWith("Smoke")){
                        int theIndex = int.Parse(innerChild.gameObject.name.Remove(0,5));
                        smokeTrails[theIndex] = innerChild.gameObject.GetComponent<ParticleSystem>();
                    }
                }
            }
        }

        // Start point for the first tween path, which begins only after delayBeginning's wait.
        transform.localPosition = new Vector3(28f, 16f);

        // Start plane flying a path in
        StartCoroutine(delayBeginning());

        for(int i=0; i < jumpCount.Length; i++){
            jumpCount[i] = 0;
        }
    }

    private IEnumerator delayBeginning(){
        // FadeUI, DamageControl and EngineControl start counting from this same moment, so the
        // first explosion comes 5 s into the 10-second fly-in.
        yield return new WaitForSeconds(8.75f);

        Vector3[] path = {new Vector3(18, 10), new Vector3(8, 8)};
        transform.DOPath(path, 10f, PathType.CatmullRom, PathMode.Sidescroller2D).SetEase(Ease.Linear).OnComplete(InitialFlyinComplete);

        StartCoroutine(FadeUI());
        StartCoroutine(DamageControl());
        StartCoroutine(EngineControl());
    }

    private void InitialFlyinComplete(){
        Vector3[] path = new Vector3[8];
        path[7] = (new Vector3(-8f, 4f, 0f));
        for(int i=0; i < path.Length-1; i++){
            // Seven waypoints step 2 units left from x=6 to x=-6 and drop 1 unit per step around a
            // random height. For example, i=3 gives (0, 5+r) with r in -2..4, and the fixed eighth
            // point at (-8,4) ends the cruise.
            path[i] = new Vector3(6-(i*2), 8 + Random.Range(-2f, 4f) - i, 0f);
        }

        transform.DOPath(path, 65f, PathType.CatmullRom, PathMode.Sidescroller2D).SetEase(Ease.Linear).OnComplete(FlyPathComplete);
    }

    private void FlyPathComplete(){
        Vector3[] path = {new Vector3(-10, 0), new Vector3(-18, -48), new Vector3(-26, -96)};
        transform.DOPath(path, 16f, PathType.CatmullRom, PathMode.Sidescroller2D).SetEase(Ease.Linear);

        // The outcome is judged when the dive starts. 10 or more connected egos with a living
        // player wins and makes the player invulnerable, and fewer loses. If the player already
        // died, neither animation is started here.
        if(DreamPlayer.instance.GetConnectedEgoCount() >= 10 && !DreamPlayer.instance.PlayerDied){
            DreamPlayer.instance.invunerable = true;
            DreamPlayer.instance.PlayerWon = true;
            miniGameParent.GameWinAnimation();
        }else if(DreamPlayer.instance.GetConnectedEgoCount() < 10 && !DreamPlayer.instance.PlayerDied){
            miniGameParent.GameOverAnimation();
        }

    }


    private void SummonDebris(int spawnIndex){
        DreamDebris toAdd = GetNewDebris();
        toAdd.transform.parent = transform.parent;
        toAdd.transform.position = planeDamage[spawnIndex].transform.position;
        // Random.Range with integers returns 10 to 19, and insideUnitCircle has length up to 1, so
        // launch speed is at most 19 in a random direction.
        toAdd.Init(Random.insideUnitCircle * Random.Range(10, 20));
        activeDebris.Add(toAdd);
    }

    private void SummonEgo(int spawnIndex){
        FallingEgo toAdd = GetNewEgo();
        toAdd.transform.parent = transform.parent;
        // spawnIndex is a passenger row, translated through damageIndicies into a damage spot.
        toAdd.transform.position = planeDamage[damageIndicies[spawnIndex]].transform.position;
        toAdd.Init();
        activeEgos.Add(toAdd);
    }

    private IEnumerator TriggerExplosion(int index){
        // Brief orange flash that fades to transparent over 0.1 s.
        miniGameParent.ParentManager.FadeOverlayColor(new Color(1f, 0.75f, 0f, 0.5f), new Color(1f,0.75f,0f,0f), 0.1f, 0f, null);
        StartCoroutine(ShakeCamera());
        triggeredExplosions++;
        explosions[index].Play();
        explosionSound[index].Play();
        yield return new WaitForSeconds(1f);
        planeDamage[index].enabled = true;
        damageSound[index].Play();
        // The integer overload excludes 9, so each explosion throws 5 to 8 pieces.
        int debrisCount = Random.Range(5, 9);
        for(int i=0; i < debrisCount; i++){
            SummonDebris(index);
        }
        yield return new WaitForSeconds(0.5f);
        smokeTrails[index].Play();
        // This is checked 1.5 s after the explosion began. With DamageControl's spacing, the count
        // equals 2 only in the second explosion's check, so ego spawning starts once.
        if(triggeredExplosions == 2){
            StartCoroutine(EgoSpawnRoutine());
        }
        yield return null;
    }

    private IEnumerator FadeUI(){
        yield return new WaitForSeconds(3f);
        HudQuestList.instance.FadeInQuestInfo();
    }

    private IEnumerator DamageControl(){

        // Explosions fall at 5, 10, 12.5, 22.5 and 32.5 s after this coroutine starts.
        yield return new WaitForSeconds(5f);
        
        // Left engine
        StartCoroutine(TriggerExplosion(0));
        // TriggerExplosion(0) runs up to its first yield inside StartCoroutine, so
        // triggeredExplosions is already 1 when the extra debris begins.
        StartCoroutine(SummonExtraDebris());

        yield return new WaitForSeconds(5f);

        // Middle engine
        StartCoroutine(TriggerExplosion(1));

        yield return new WaitForSeconds(2.5f);

        // Right engine
        StartCoroutine(TriggerExplosion(2));

        yield return new WaitForSeconds(10f);
        // bottom engine
        StartCoroutine(TriggerExplosion(3));
        yield return new WaitForSeconds(10f);

        // tail section
        StartCoroutine(TriggerExplosion(4));
        yield return null;
    }

    private IEnumerator EngineControl(){
        yield return new WaitForSeconds(3f);

        // Fires all three jets every 7 s for as long as the coroutine runs.
        while(true){
            for(int i=0; i < jetFlames.Length; i++){
                
                jetFlames[i].FireJet();
            }
            yield return new WaitForSeconds(7f);
        }
    }

    private IEnumerator SummonExtraDebris(){
        yield return new WaitForSeconds(2f);
        while(true){
            // A random spot among those that have exploded is picked. The wait shrinks as
            // explosions accumulate: 2.5-5 s after one, 0.5-1 s after all five.
            SummonDebris(Random.Range(0, triggeredExplosions));
            yield return new WaitForSeconds(Random.Range(2.5f, 5f) / triggeredExplosions);
        }
    }

    private IEnumerator EgoSpawnRoutine(){
        yield return new WaitForSeconds(3f);

        // Each pass fades the next seat in the chosen row (or the pilot on the 25th jump), waits
        // half a second, then spawns that row's ego, with 1.5-2 s between jumps.
        while(totalJumps < 25){
            int currGroup = jumpOrder[totalJumps];

            if(totalJumps < 24){
                passengers[currGroup, jumpCount[currGroup]].DOColor(new Color(1f, 1f, 1f, 0f), 0.25f).SetEase(Ease.Linear);    
            }else if(totalJumps == 24){
                pilotRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.25f).SetEase(Ease.Linear);
            }
            
            yield return new WaitForSeconds(0.5f);
            SummonEgo(currGroup);
            totalJumps++;
            jumpCount[currGroup]++;
            yield return new WaitForSeconds(Random.Range(1.5f, 2f));
        }
    }

    private DreamDebris GetNewDebris(){
        // Reuses a queued instance when one exists, otherwise instantiates a new one.
        if(debrisQueue.Count > 0){
            return debrisQueue.Dequeue();
        }else{
            return CreateNewDebrisFromPrefab();
        }
    }

    private DreamDebris CreateNewDebrisFromPrefab(){
        // Each new piece uses a randomly chosen prefab, so the debris shapes vary.
        GameObject newObj = GameObject.Instantiate(debrisPrefabs[Random.Range(0, debrisPrefabs.Length)], Vector3.zero, Quaternion.identity);
        return newObj.GetComponent<DreamDebris>();
    }

    private FallingEgo GetNewEgo(){
        if(egoQueue.Count > 0){
            return egoQueue.Dequeue();
        }else{
            return CreateNewFallingEgoFromPrefab();
        }
    }

    private FallingEgo CreateNewFallingEgoFromPrefab(){
        GameObject newObj = GameObject.Instantiate(FallingEgoPrefab, Vector3.zero, Quaternion.identity);
        return newObj.GetComponent<FallingEgo>();
    }

    private IEnumerator ShakeCamera(){
        Vector3 restPoint = MiniGameCamera.instance.transform.position;
        float shakeDist = 1f;
        int numShakes = 10;
        float shakeDuration = 0.25f;

        for(int i=0; i < numShakes; i++){
            // The offset radius is shakeDist times Lerp(0, shakeDist, i/numShakes). With shakeDist
            // 1 it grows from 0 to 0.9 over ten steps of 0.025 s.
            MiniGameCamera.instance.transform.position = restPoint + (Vector3)Random.insideUnitCircle*shakeDist*Mathf.Lerp(0f, shakeDist, (float)i/numShakes);
            yield return new WaitForSeconds(shakeDuration / numShakes);
        }

        // Returns the camera to the position captured before shaking.
        MiniGameCamera.instance.transform.position = restPoint;
    }
}
