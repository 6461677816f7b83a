/*
 * A microwave object moves through the visual stages in listObjectInMWave, leaving each stage once
 * ActualityTime reaches that stage's need_time_to_destroy. The stages are expected in ascending
 * threshold order. Two drivers exist. CoroMain ticks every 0.05 s and cross-fades Image alpha by
 * hand. NextStep adds one per call and starts DOTween colour tweens that last until the next
 * threshold. At the final threshold, needMassDestroy picks the ending: either only the last stage
 * is shown, with optional Rigidbody2D impulses, or the earlier stages are hidden or left faded and
 * GameController is told. setPause freezes every fade, and the next NextStep call that crosses no
 * threshold resumes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DigitalRuby.PyroParticles;
public enum stringFormatLang
{
    Russian,
    English
}
[System.Serializable]
public class objectItem
{
    /// <summary>
    /// need_time_to_destroy is the ActualityTime at which the sequence leaves this stage; it is
    /// compared with &gt;=.
    /// </summary>
    [Header("время уничтожения по частям")]
    public float need_time_to_destroy;
    public GameObject destroyObject;
    /// <summary>
    /// When set on the final stage, explosionRigid[i] gets impulse exploxionVectors[i], so the
    /// vector list needs at least as many entries.
    /// </summary>
    public bool needExplotionRigid;
    public List<Vector2> exploxionVectors;
    public List<Rigidbody2D> explosionRigid;
    /// <summary>
    /// Checked only in NextStep's mass-destroy ending, where it decides whether GameController is
    /// notified.
    /// </summary>
    public bool isDestroyedMW;
}

public class spawnObject : MonoBehaviour
{
    [SerializeField]
    public List<objectItem> listObjectInMWave;
    public int numericIdle;
    public int numericBang;
    public bool needLoop;

    Coroutine coroMain;
    bool isDestroy;
    /// <summary>
    /// Set by setPause; CoroMain waits frame by frame while it holds, and NextStep clears it when
    /// resuming.
    /// </summary>
    bool isPauseCoro;
    /// <summary>
    /// Grows by 0.05 per CoroMain tick (seconds) or by 1 per NextStep call (call count).
    /// </summary>
    public float ActualityTime;
    public int coroIndexer;
    /// <summary>
    /// Played on each threshold NextStep crosses and stopped at either final ending.
    /// </summary>
    public ParticleSystem ps;
    public int actualSecondCounter = -1;
    public bool needMassDestroy = true;
    public float startTime = 5;
    void Start()
    {


        // Unity expects a single active AudioListener in a scene, so every one under this object
        // is switched off.
        foreach (AudioListener al in GetComponentsInChildren<AudioListener>())
        {
           
            al.enabled = false;
        }
    }
    public void InitTime(float time)
    {
    }
    GameObject statObject;
    GameObject objNeed;
    IEnumerator CoroMain()
    {
        objectItem statObject = listObjectInMWave[0];
        objectItem objNeed = listObjectInMWave[1];
       

        // The alpha change per tick makes a full fade span the interval. Example: a stage-1
        // threshold of 2 gives 1/2*0.05 = 0.025, so 40 ticks over 2 s move alpha by 1.
        float timeStep = 1.0f /listObjectInMWave[1].need_time_to_destroy * 0.05f;
        Debug.Log("timeStep " + timeStep);
        bool needAlpha = true;
        while (!isDestroy)
        {
            // While paused, no time is added and no alpha changes.
            while (isPauseCoro)
            {
                yield return new WaitForEndOfFrame();
            }


            // Final stage reached with mass destroy: every stage whose destroyObject differs from
            // the last one's is hidden. The last is shown and its impulses applied. coroIndexer
            // must be at least 1 here.
            if (coroIndexer == listObjectInMWave.Count - 1 && needMassDestroy && ActualityTime >= listObjectInMWave[coroIndexer].need_time_to_destroy)
            {
                var lastObject = listObjectInMWave[coroIndexer];

                var previousObject = listObjectInMWave[coroIndexer - 1];
                previousObject.destroyObject.SetActive(false);

                foreach (objectItem s in listObjectInMWave.Where(t => t.destroyObject != lastObject.destroyObject))
                {
                    s.destroyObject.SetActive(false);
                }

                lastObject.destroyObject.SetActive(true);
                if (lastObject.needExplotionRigid)
                {
                    for (int i=0;i<lastObject.explosionRigid.Count;i++)
                    {
                        lastObject.explosionRigid[i].AddForce(lastObject.exploxionVectors[i],ForceMode2D.Impulse);
                    }
                }
                isDestroy = true;                


                yield break;
            }
            else if (coroIndexer == listObjectInMWave.Count - 1 && !needMassDestroy && ActualityTime >= listObjectInMWave[coroIndexer].need_time_to_destroy)
            {

                // Without mass destroy, every stage except the last two is hidden; with Count 4,
                // stages 0 and 1 go.
                for (int i = 0; i < listObjectInMWave.Count - 2; i++)
                {
                    listObjectInMWave[i].destroyObject.SetActive(false);
                }

               
                isDestroy = true;

               
                yield break;
            }


            // On crossing a threshold the stage advances, and stages two or more behind are
            // hidden; reaching 3 hides indices 0 and 1.
            if (ActualityTime >= listObjectInMWave[coroIndexer].need_time_to_destroy)
            {
                Debug.Log("step " + coroIndexer);
                coroIndexer++;
                if (coroIndexer >= 2)
                {
                    foreach (objectItem s in listObjectInMWave.Where(t => listObjectInMWave.IndexOf(t) <= coroIndexer - 2))
                    {
                        s.destroyObject.SetActive(false);
                    }
                }

                if (coroIndexer >= listObjectInMWave.Count)
                {
                    isDestroy = true;
                    yield break;
                }
                            

                statObject = listObjectInMWave[coroIndexer - 1];
                objNeed = listObjectInMWave[coroIndexer];


                // The fade into the final stage is skipped under mass destroy, since that stage is
                // switched on at once; without mass destroy it is forced back on below.
                if (coroIndexer < listObjectInMWave.Count - 1)
                {
                    needAlpha = true;
                }
                else
                {
                    needAlpha = false;
                }
               

                // The step is rebuilt from the gap between consecutive thresholds. Example:
                // thresholds 2 and 6 give 1/4*0.05 = 0.0125, which is 80 ticks over 4 s.
                timeStep = (1.0f / (listObjectInMWave[coroIndexer].need_time_to_destroy - listObjectInMWave[coroIndexer - 1].need_time_to_destroy)) * 0.05f;
                Debug.Log("timeStep " + timeStep);
                if(!needMassDestroy)
                    needAlpha = true;


            }

      

            // Cross-fade: the previous stage's Image loses timeStep alpha and the current one
            // gains it; both objects need an Image.
            if (needAlpha)
            {
                var image = statObject.destroyObject.GetComponent<Image>();
                var lastColor = image.color;
                lastColor.a -= timeStep;
                image.color = lastColor;

                image = objNeed.destroyObject.GetComponent<Image>();
                lastColor = image.color;
                lastColor.a += timeStep;
                image.color = lastColor;
            }
            // Time advances by the tick length, so the coroutine's thresholds are read as seconds.
            ActualityTime += 0.05f;
            yield return new WaitForSeconds(0.05f);

        }
    }

    /// <summary>
    /// NextStep's current stage; the final endings raise it again after the threshold increment.
    /// </summary>
    public int index;
    /// <summary>
    /// Each call adds 1 to ActualityTime. With thresholds [2,5,9], the second call moves to stage 1
    /// and fades stage 0 out and stage 1 in over 5-2=3. The fifth call reaches stage 2, and the
    /// ninth triggers the ending.
    /// </summary>
    public void NextStep(float actualTime)
    {
        ActualityTime++;

        if (ActualityTime >= listObjectInMWave[index].need_time_to_destroy)
        {
            index++;
            
            if (ps != null)
            {
                ps.Play();
            }

            // The ending needs both conditions: index at the last stage and time past the last
            // threshold.
            if (index >= listObjectInMWave.Count - 1 && ActualityTime >= listObjectInMWave[listObjectInMWave.Count - 1].need_time_to_destroy && needMassDestroy)
            {
                var lastObject = listObjectInMWave[listObjectInMWave.Count - 1];

               
                foreach (objectItem s in listObjectInMWave.Where(t => t.destroyObject != lastObject.destroyObject))
                {
                    s.destroyObject.SetActive(false);
                }

                lastObject.destroyObject.SetActive(true);
                if (lastObject.needExplotionRigid)
                {
                    for (int i = 0; i < lastObject.explosionRigid.Count; i++)
                    {
                        lastObject.explosionRigid[i].AddForce(lastObject.exploxionVectors[i], ForceMode2D.Impulse);
                    }
                }
                if (lastObject.isDestroyedMW)
                {                   
                        // The mass-destroy ending notifies GameController only when the final
                        // stage carries isDestroyedMW.
                        GameController.Instance.OnObjectDestroy(needMassDestroy);                  
                }
                index++;
                if (ps != null)
                {
                    ps.Stop();
                }
                return;
            }
            else if (index >= listObjectInMWave.Count - 1 && ActualityTime >= listObjectInMWave[listObjectInMWave.Count - 1].need_time_to_destroy && !needMassDestroy)
            {
                GameController.Instance.OnObjectDestroy(needMassDestroy);
               
                isDestroy = true;
                if (ps != null)
                {
                    ps.Stop();
                }
                index++;
                return;
            }
            else if (needMassDestroy && index >= listObjectInMWave.Count - 1)
            {
                return;
            }

            // DOKill stops any running tween on each Image, so the new fade starts alone. The fade
            // lasts the time remaining until the current stage's threshold.
            var image = listObjectInMWave[index - 1].destroyObject.GetComponent<Image>();

            Color lastColor = image.color;
            lastColor.a = 0f;
            image.DOKill();
            image.DOColor(lastColor, (listObjectInMWave[index].need_time_to_destroy - ActualityTime));



            image = listObjectInMWave[index].destroyObject.GetComponent<Image>();
            lastColor = image.color;
            lastColor.a = 1;
            image.DOKill();
            image.DOColor(lastColor, (listObjectInMWave[index].need_time_to_destroy - ActualityTime));

        }
        else if(isPauseCoro && ActualityTime < listObjectInMWave[listObjectInMWave.Count-1].need_time_to_destroy && !needMassDestroy)
        {
            isPauseCoro = false;
            // Before the first threshold no fade has started, so there is nothing to resume.
            if (index == 0)
            {
                return;
            }
            // Stages more than one behind the current one are hidden before the pair's fades
            // restart.
            foreach(objectItem o in listObjectInMWave.Where( t=> listObjectInMWave.IndexOf(t)< index-1))
            {
                o.destroyObject.SetActive(false);
            }

            var image = listObjectInMWave[index - 1].destroyObject.GetComponent<Image>();
            var lastColor = image.color;
            lastColor.a = 0f;
            image.DOKill();
            // ForceInit takes the starting color now, so the fade continues from the alpha frozen
            // by setPause.
            image.DOColor(lastColor, (listObjectInMWave[index].need_time_to_destroy - ActualityTime)).ForceInit();

            image = listObjectInMWave[index].destroyObject.GetComponent<Image>();
            lastColor = image.color;
            lastColor.a = 1;
            image.DOKill();
            image.DOColor(lastColor, (listObjectInMWave[index].need_time_to_destroy - ActualityTime)).ForceInit();
        }
    }
    /// <summary>
    /// DOKill leaves each Image at its current alpha rather than completing the tween. The flag
    /// then lets the coroutine wait, and lets NextStep restart the fades from those frozen values.
    /// </summary>
    public void setPause()
    {
        foreach (objectItem i in listObjectInMWave)
        {
            i.destroyObject.GetComponent<Image>().DOKill();
        }
        isPauseCoro = true;
    }
}
