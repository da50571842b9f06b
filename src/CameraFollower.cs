/*
 * Moves the camera container after Modules.myHeroNow using SmoothDamp in LateUpdate.
 * SetEffectStartLevel locks control and restarts an intro animation. Once the Animator reaches
 * ContainCameraIdle, following resumes with smoothDown. When the camera comes within 0.5 units of
 * its target, it unlocks control, restores smoothFollow, plays audio and shows the first-time
 * guide once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollower : MonoBehaviour
{
    public Vector3 offset;
    [HideInInspector]
    public Vector3 originPoint;
    public float smoothFollow = 0.3f;
    public float smoothDown = 0.5f;
    public Vector3 pointMenu = new Vector3(0, 35, -45);

    private float smoothTime;
    private bool followHero = false;
    private bool checkIdle = false;
    private bool checkFinishEffect = false;
    private Vector3 velocity = Vector3.zero;
    private Animator myAni;
    private float addSmooth = 0;
    

    private void Awake()
    {
        originPoint = transform.position;
        myAni = GetComponent<Animator>();
        smoothTime = smoothFollow;
    }

    public void SetMenuCam()
    {
        transform.position = pointMenu;
        myAni.Play("ContainCameraIdle");
    }

    public void SetMoreSmoothTime(float smooth)
    {
        // Keeps smoothTime + addSmooth from going below zero, measured at call time. For example,
        // with smoothTime 0.3, a value of -0.5 becomes -0.3 and the sum is 0.
        if(smooth < -smoothTime)
        {
            smooth = -smoothTime;
        }
        addSmooth = smooth;
    }

    public void SetPointLoad(){
        followHero = false;
        checkIdle = false;
        transform.position = originPoint;
        myAni.Play("ContainCameraIdle");
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(checkIdle){
            // Reads layer 0. This only turns true after the intro animation hands over to
            // ContainCameraIdle.
            if(myAni.GetCurrentAnimatorStateInfo(0).IsName("ContainCameraIdle"))
            {
                smoothTime = smoothDown;
                checkIdle = false;
                followHero = true;
                checkFinishEffect = true;
            }
        }

        if (Modules.myHeroNow == null || !followHero)
        {
            return;
        }
        Vector3 newPos = new Vector3(Modules.myHeroNow.transform.position.x + offset.x, Modules.myHeroNow.transform.position.y + offset.y, Modules.myHeroNow.transform.position.z + offset.z);
        // velocity persists between frames through ref, as SmoothDamp needs.
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref velocity, smoothTime + addSmooth);
        if(checkFinishEffect && Vector3.Distance(transform.position, newPos) <= 0.5f)
        { 
            checkFinishEffect = false;
            Modules.lockControll = false;
            smoothTime = smoothFollow;
            Modules.gameManager.PlayAudioPlay();
            if (Modules.showGuide)
            {
                Modules.gameManager.guideFirstTime.SetActive(true);
                Modules.showGuide = false;
            }
            
        }
    }

    public void SetEffectStartLevel()
    {
        Modules.lockControll = true;
        followHero = false;
        // A normalized time of 0 restarts the animation even if it is already playing.
        myAni.Play("ContainCameraToIdle",0,0f);
        checkIdle = true;
    }

    public void LockFollower()
    {
        followHero = false;
    }

    public void UnlockFollower()
    {
        followHero = true;
    }
}
