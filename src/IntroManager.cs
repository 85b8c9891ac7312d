/*
 * Runs the intro cutscene and then hands over to the fight. After a 1-second delay it opens the
 * door, starts the music, switches the character's animator to its intro controller and sends the
 * character along putanjaDjordja, closing the door 2.54 seconds later. StigaoDoShanka is passed to
 * pomeriMe and loads the "paznja" subtitle action. That action's callback shows the UI, enables
 * the cameras and the player controller, starts the enemy fight, and switches the music and
 * animator to their fight versions.
 */
using System.Collections;

using UnityEngine;


public class IntroManager : MonoBehaviour
{
    public Camera mainC;
    public Path djoleDoVrata;
    public Path putanjaDjordja;
    public SubtitleTool.SubtitleManager subMngr;
    public PlayerControllerPelveza djoka;
    public AudioSource djokinSors;
    public Camera[] cams;
    public Animator vrataAnimCOntroler;
    public RuntimeAnimatorController djokaKontrolerRuntimeIntro;
    public RuntimeAnimatorController djokaKontrolerRuntimeFajt; 
    public Animator djokaKontroler;
    public GameObject mainCanvas;

    [Header("Definisana vremena sta koliko traje")]
    public float kolikoDugoGledamoStopalo = 3f;
    public float vremeTrajanjaPuta = 30f;

    // Use this for initialization

    IEnumerator Start ()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(ulaznaSekvenca());
    }

	IEnumerator ulaznaSekvenca()
    {
        mainC.enabled = false;
        //prvi deo pesme
        yield return new WaitForSeconds(kolikoDugoGledamoStopalo);
        vrataAnimCOntroler.SetTrigger("otvori");
        BgMusicCtrl.instance.PustiTurskuPesmu();
        djokaKontroler.runtimeAnimatorController = djokaKontrolerRuntimeIntro;
        djokaKontroler.enabled = true;
        djoka.transform.parent = null;
        // Ide stize Djoka  za koliko brzo , i za ostatak pesme
        putanjaDjordja.pomeriMe(vremeTrajanjaPuta, true, StigaoDoShanka);
        // This wait starts as soon as pomeriMe returns, so it runs alongside the walk.
        yield return new WaitForSeconds(2.54f); // ovde vrednos zvisi od sto ka sto je brz dzoka
        vrataAnimCOntroler.SetTrigger("zatvori");
    }

    void StigaoDoShanka()
    {
        
        djokaKontroler.SetTrigger("idle");
        subMngr.LoadActionTrigger("paznja",true,
            ()=>
        {
            mainCanvas.SetActive(true);
            ViewportTrigger.currentTrigger.EnableKaradjokinaCamera();
            mainC.enabled = true;
            KurciIduUFajt.instance.Fajt();
            BgMusicCtrl.instance.PustiDjokinuPesmu();
            djokaKontroler.runtimeAnimatorController = djokaKontrolerRuntimeFajt;
            djoka.enabled = true;
        }); 
    }

}
