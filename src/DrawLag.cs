/*
 * Holds public settings for a ray, its creator, a color and a lifetime, and destroys its game
 * object once a positive lifeTime counts down past zero. It also has two helpers that estimate one
 * body piece's position or rotation at a given time from a FrameSeries of BodyState snapshots, by
 * blending the closest snapshot on each side of that time. Initialise queries the injected peer
 * registry.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

public sealed class DrawLag : MonoBehaviour
{
    public float timeStamp;
    public int creator = -1;
    public float rayLength = 1f;
    public Ray ray;

    /// <summary>
    /// A lifeTime of zero or less is never counted down, so the default of -1 keeps the object
    /// alive.
    /// </summary>
    public float lifeTime = -1f;
    public Color color = Color.white;

    #region Internal

    [Inject]
    internal IPlayerBodyProvider ClockSource { private get; set; }

    [Inject]
    internal IPeerRegistry PeerRegistry { private get; set; }

    [Inject]
    internal INetworkEventSender ReplayStore { private get; set; }

    #endregion

    #region Unity API

        private void Update()
    {
        if (lifeTime > 0f)
        {
            lifeTime -= Time.deltaTime;

            if (lifeTime < 0f)
            {
                Destroy(gameObject);
                // Keeps lifeTime positive so this branch cannot fire again before the deferred
                // destruction takes effect.
                lifeTime = float.MaxValue;
            }
        }
    }
    #endregion

    public void Initialise()
    {
        PeerRegistry.GetOtherPlayersWithRoundStarted();
    }

    /// <summary>
    /// Scans every snapshot for the latest one at or before time and the earliest one after it,
    /// then lerps between them. For example, snapshots at 1.0 and 2.0 with time 1.25 give blend
    /// 0.25, a quarter of the way along. A snapshot exactly at time counts as "before", which gives
    /// blend 0. When several snapshots share a time stamp, the first one found is kept.
    /// </summary>
    Vector3 GetAveragePositionAtTime(FrameSeries<BodyState> data, int piece, float time){

        BodyState beforeSnapshot = null;
        BodyState afterSnapshot = null;

        float min = float.MinValue;
        float max = float.MaxValue;

        for (int i = 0; i < data.Count(); i++)
        {
            var item = data.Get(i);

            if (item.timeStamp > time && item.timeStamp < max)
            {
                afterSnapshot = item;
                max = item.timeStamp;
            }

            if (item.timeStamp <= time && item.timeStamp > min)
            {
                beforeSnapshot = item;
                min = item.timeStamp;
            }
        }


        // When either side is missing, min or max is still at its float extreme and this blend is
        // meaningless, so the cases below return before it is used.
        var blend = (time - min) / (max - min);


        if (beforeSnapshot == null && afterSnapshot != null)
        {
            return afterSnapshot.positions[piece].position;
        }
        else if (beforeSnapshot != null && afterSnapshot == null)
        {
            return beforeSnapshot.positions[piece].position;
        }
        else if (afterSnapshot == null && beforeSnapshot == null)
        {
            // With no snapshots at all, the origin is returned.
            return Vector3.zero;
        }

        return Vector3.Lerp(beforeSnapshot.positions[piece].position, afterSnapshot.positions[piece].position, blend);
    }

    /// <summary>
    /// Uses the same before/after search as the position helper, but blends with Slerp and returns
    /// Quaternion.identity when there are no snapshots.
    /// </summary>
    Quaternion GetAverageRotationAtTime(FrameSeries<BodyState> data, int piece, float time)
    {
        BodyState beforeSnapshot = null;
        BodyState afterSnapshot = null;

        float min = float.MinValue;
        float max = float.MaxValue;

        for (int i = 0; i < data.Count(); i++)
        {
            var item = data.Get(i);


            if (item.timeStamp > time && item.timeStamp < max)
            {
                afterSnapshot = item;
                max = item.timeStamp;
            }

            if (item.timeStamp <= time && item.timeStamp > min)
            {
                beforeSnapshot = item;
                min = item.timeStamp;
            }
        }


        var blend = (time - min) / (max - min);


        if (beforeSnapshot == null && afterSnapshot != null)
        {
            return afterSnapshot.positions[piece].rotation;
        }
        else if (beforeSnapshot != null && afterSnapshot == null)
        {
            return beforeSnapshot.positions[piece].rotation;
        }
        else if (beforeSnapshot == null && afterSnapshot == null)
        {
            return Quaternion.identity;
        }

        return Quaternion.Slerp(beforeSnapshot.positions[piece].rotation, afterSnapshot.positions[piece].rotation, blend);
    }

    private sealed class MatrixBuffer
    {
        public List<Matrix4x4> matrices = new List<Matrix4x4>();
    }
}
