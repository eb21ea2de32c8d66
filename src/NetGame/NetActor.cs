using System;
using UnityEngine;
using Util;

namespace NetGame
{
    /// <summary>
    /// Called with the actor that a replicated actor id names (null for id 0 or an actor whose data
    /// has not arrived yet).
    /// </summary>
    public delegate void AassignNetActor(NetActor actor);

    /// <summary>
    /// Base of every object the arena server replicates. NetGameLevel spawns it, gives it its id,
    /// owner and level, feeds it replicated data (OnSerializeOwner/OnSerializeProxy) and ticks it
    /// once its data is ready. Static data is asked for once after spawning (BeginTranserStaticData);
    /// the reply arrives in RespondStaticData. Calls to the server go through CallServer.
    /// </summary>
    public class NetActor : MonoBehaviour
    {
        private uint mActorId;

        private NetActor mOwner;

        private NetGameLevel mGameLevel;

        private Transform mTransform;

        private bool mIsNetDataReady;

        private bool mIsStaticDataRequested;

        private bool mIsStaticDataReady;

        private bool mIsInitDone;

        private bool mIsAppearanceReady;

        private bool mIsReplicateMovement;

        /// <summary>
        /// Runs once when SetAppearanceReady is called; handlers added after that are not called.
        /// </summary>
        public event System.Action AppearanceReadyEvent;

        public uint ActorId
        {
            get { return mActorId; }
            set { mActorId = value; }
        }

        public NetActor Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public NetGameLevel GameLevel
        {
            get { return mGameLevel; }
            set { mGameLevel = value; }
        }

        public Transform Transform
        {
            get
            {
                if (mTransform == null)
                {
                    mTransform = transform;
                }
                return mTransform;
            }
        }

        public Vector3 Position
        {
            get { return Transform.position; }
            set { Transform.position = value; }
        }

        public Quaternion Rotation
        {
            get { return Transform.rotation; }
            set { Transform.rotation = value; }
        }

        public virtual Vector3 HeadNamePosition
        {
            get { return Transform.position; }
        }

        public bool IsReplicateMovement
        {
            get { return mIsReplicateMovement; }
            protected set { mIsReplicateMovement = value; }
        }

        public bool IsNetDataReady
        {
            get { return mIsNetDataReady; }
        }

        public bool IsAppearanceReady
        {
            get { return mIsAppearanceReady; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Destroy()
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        public virtual void Tick()
        {
        }

        /// <summary>
        /// Asks the server for the actor's static data; actors that need none leave it empty.
        /// </summary>
        public virtual void BeginTranserStaticData()
        {
        }

        /// <summary>
        /// The server's answer to BeginRspData(index). isOwnerReq is true when this client owns the
        /// actor.
        /// </summary>
        public virtual void RespondStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
        {
        }

        public virtual void OnSerializeOwner(RPCStreamParser serializer, SerializeState state)
        {
        }

        public virtual void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
        {
        }

        /// <summary>
        /// Runs once the static data has been read and the replicated data is ready.
        /// </summary>
        protected virtual void OnPawnInit()
        {
        }

        /// <summary>
        /// Runs with OnPawnInit, for actors that show mode information.
        /// </summary>
        protected virtual void RefreshModeUi()
        {
        }

        public void SetNetDataReady()
        {
            mIsNetDataReady = true;
            TryInit();
        }

        /// <summary>
        /// Hands a static data reply to RespondStaticData and marks the static data as read.
        /// </summary>
        public void ReceiveStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
        {
            RespondStaticData(index, parser, isOwnerReq);
            mIsStaticDataReady = true;
            TryInit();
        }

        private void TryInit()
        {
            if (mIsInitDone || !mIsNetDataReady || (mIsStaticDataRequested && !mIsStaticDataReady))
            {
                return;
            }
            mIsInitDone = true;
            OnPawnInit();
            RefreshModeUi();
        }

        /// <summary>
        /// Sends the request for the static data block index; the reply comes to RespondStaticData.
        /// </summary>
        protected void BeginRspData(uint index)
        {
            mIsStaticDataRequested = true;
            if (NetMessageManager.Instance != null)
            {
                NetMessageManager.Instance.SendRequestStaticData(ActorId, index);
            }
        }

        /// <summary>
        /// Tells the server that the static data has arrived.
        /// </summary>
        protected void RespondStaticData()
        {
            if (NetMessageManager.Instance != null)
            {
                NetMessageManager.Instance.SendStaticDataTransferd(ActorId);
            }
        }

        protected void BeginState(uint index) { BeginRspData(index); }

        protected void EndState() { RespondStaticData(); }

        protected void StaticSerializer(uint index) { BeginRspData(index); }

        protected void StaticSerializer() { RespondStaticData(); }

        protected void MarkStaticDataDirty(int index) { BeginRspData((uint)index); }

        protected void MarkStaticDataDirty() { RespondStaticData(); }

        /// <summary>
        /// The first call asks for the block; a call made while the request is answered confirms it.
        /// </summary>
        protected void RequestStaticData(uint index)
        {
            if (mIsStaticDataRequested)
            {
                RespondStaticData();
            }
            else
            {
                BeginRspData(index);
            }
        }

        /// <summary>
        /// Reads an actor id from the stream and passes that actor to assign. An actor that is
        /// missing or not ready yet is recorded in state as a dependency (NetGameLevel serializes
        /// this actor again when it arrives) and assign gets null meanwhile.
        /// </summary>
        protected void ApplyNetChanged(RPCStreamParser serializer, AassignNetActor assign, SerializeState state)
        {
            uint actorId;
            serializer.Out(out actorId);
            NetActor actor = null;
            if (actorId != 0)
            {
                actor = GameLevel.GetNetActor(actorId);
                if (actor == null || !actor.IsNetDataReady)
                {
                    state.AddDependedActorId(actorId);
                    actor = null;
                }
            }
            assign(actor);
        }

        protected void MemberSerializer(RPCStreamParser serializer, AassignNetActor assign, SerializeState state) { ApplyNetChanged(serializer, assign, state); }

        protected void MemberDeserializer(RPCStreamParser serializer, AassignNetActor assign, SerializeState state) { ApplyNetChanged(serializer, assign, state); }

        /// <summary>
        /// Marks the actor's appearance as built, tells the server and runs AppearanceReadyEvent.
        /// </summary>
        protected void SetAppearanceReady()
        {
            mIsAppearanceReady = true;
            if (NetMessageManager.Instance != null)
            {
                NetMessageManager.Instance.SendActorAppReady(ActorId);
            }
            if (AppearanceReadyEvent != null)
            {
                System.Action handler = AppearanceReadyEvent;
                AppearanceReadyEvent = null;
                handler();
            }
        }

        /// <summary>
        /// Calls the server function protocol on this actor with args, written in order.
        /// </summary>
        public void CallServer(PRCFuncProtocol protocol, params object[] args)
        {
            if (NetMessageManager.Instance != null && GameLevel != null)
            {
                NetMessageManager.Instance.SendRPC(GameLevel.SharedStreamMaker, ActorId, (ushort)protocol, args);
            }
        }

        public void CallServer(ushort funcId, params object[] args) { CallServer((PRCFuncProtocol)funcId, args); }
    }
}
