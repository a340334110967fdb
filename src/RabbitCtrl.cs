/*
 * Moves this transform along a chain of Bait targets supplied by RacingMgr. On each FixedUpdate it
 * turns toward the current bait, moves forward, and asks for the next bait once it is closer than
 * ChangeBaitThreshold. Each child transform becomes a Rabbit keyed by the number in its name and
 * receives its own Bait, whose local position is offset by diffZ and diffX. Init must run before
 * the rabbit accessors, and racingMgr must be assigned before StartRacing.
 */
using System.Collections.Generic;
using UnityEngine;


public class RabbitCtrl : MonoBehaviour
{

    public Bait curBaitForRabbit = null;
    public RacingMgr racingMgr = null;

    public bool started = false;

    public float ChangeBaitThreshold = 2f;
    float RotateSpeed = 2f;

    public Dictionary<int, Rabbit> rabbits = new Dictionary<int,Rabbit>();

    public class Rabbit
    {
        //每點位移量
        const float IntervalPosZ = 0.2f;

        public int curDiffZ;
        public float curDiffX;
        public Bait bait;
        public float oriDiffX;
        public Rabbit(Transform transform) 
        {
            bait = transform.gameObject.AddComponent<Bait>();
            oriDiffX = transform.localPosition.x;
            curDiffX = oriDiffX;
        }

        public void ChangeDiffZ(int diffZ, float path)
        { 
            curDiffZ = diffZ;
            // Each diffZ step is 0.2 local units, so a diffZ of 5 places the bait at z = 1.0 while
            // keeping its x.
            float posZ = diffZ * IntervalPosZ;
            bait.transform.localPosition = new Vector3(bait.transform.localPosition.x, 0, posZ);
        
        }
        public void AddDiffX(float diffX)
        {
            // The offset accumulates from the child's original local x, e.g. 0.5 plus 0.3 applied
            // twice gives 1.1.
            curDiffX += diffX;
            bait.transform.localPosition = new Vector3(curDiffX, 0, bait.transform.localPosition.z);
        }
        private struct  BlockSpeedStrcut
        {
            public int path;
            public int spec;
        };
        
    }

    public void InitRabbits() 
    { 
        Transform rabbitRoot = transform;
        foreach(Transform r in rabbitRoot)
        {
            // Takes the text after the first '_' as the id, so "Rabbit_3" becomes 3. A name
            // without '_' or without an integer there throws, and a repeated id throws on Add.
            int id = System.Convert.ToInt32(r.gameObject.name.Split('_')[1]);
            Rabbit rabbit = new Rabbit(r);
            rabbits.Add(id , rabbit);
        }
    }

    public void Init()
    {
        InitRabbits();
    }

    public void StartRacing()
    {
        GetNextBaitForRabbit();
        started = true;
    }

    public void GetNextBaitForRabbit()
    {
        // Passes the current bait so the manager returns the one after it; the first call passes
        // null.
        curBaitForRabbit = racingMgr.GetNextBaitForRabbit(curBaitForRabbit);
        // A corner widens the switch distance to 5 and sets horseAniState to 2. A gallop point
        // keeps 2 and leaves horseAniState as it was. Any other bait uses 2 and sets horseAniState
        // to 1.
        if (curBaitForRabbit.isCorner)
        {
            ChangeBaitThreshold = 5;
            racingMgr.horseAniState = 2;
        }
        else if (curBaitForRabbit.GallopPoint)
        {
            ChangeBaitThreshold = 2;
        }
        else 
        {
            ChangeBaitThreshold = 2;
            racingMgr.horseAniState = 1;
        }
    }

    void FixedUpdate()
    {
        if (!started) return;
        Running();
    }


    public Bait GetBaitOnRabbit(int horesID) 
    {
        return rabbits[horesID].bait;
    }

    void MovingTransform()
    {
        Quaternion quat = Quaternion.LookRotation(curBaitForRabbit.transform.position - transform.position);

        // A Slerp factor of deltaTime times 2 turns the transform only part of the way each step,
        // so it curves toward the bait while moving forward in its own facing direction.
        transform.rotation = Quaternion.Slerp(transform.rotation, quat, Time.deltaTime * RotateSpeed);
        transform.Translate(Vector3.forward * racingMgr.rabbitCtrlSpeed * Time.deltaTime);
    }

    bool IsNeedChangeBait()
    {
        float nextDisFromRabbit = Vector3.Distance(transform.position, curBaitForRabbit.transform.position);
        // Uses a strict less-than, so a distance equal to the threshold does not switch the bait.
        return nextDisFromRabbit < ChangeBaitThreshold ? true : false;
    }

    void Running()
    {
        if (curBaitForRabbit != null)
        {
            MovingTransform();

            if (IsNeedChangeBait())
            {
                GetNextBaitForRabbit();
            }
        }

    }

    public void ChangeRabbitDiffZ(int rabbitIdx, int diff , float lane) 
    { 
        rabbits[rabbitIdx].ChangeDiffZ(diff , lane);
    }
    public void AddRabbitDiffX(int rabbitIdx, float diff)
    {
        rabbits[rabbitIdx].AddDiffX(diff);
    }
    public int GetRabbitDiffZ(int rabbitIdx) 
    {
        return rabbits[rabbitIdx].curDiffZ;
    }
}
