/*
 * A boss enemy pawn that runs a looping list of named attack actions and changes phase as its
 * health falls. ApplyBrainTuning finds the child bones and scene marker objects that the laser,
 * projectile, poison and crush attacks use later. Each Update first checks whether the player
 * stands inside a crush marker, which inserts an extra action right after the current one. It then
 * rechecks the health phase, which rebuilds the queue, and deals poison damage around an open
 * poison effect. The laser and poison effects are created and destroyed on demand and are both
 * closed on death.
 */
using GameBase;
using Gameplay;
using ResKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameAI
{
    public class BossWorm : AIPawn
    {
        public new static string prefabName = System.Text.Encoding.ASCII.GetString(new byte[] { 97, 105, 40, 98, 111, 115, 115, 41, 116, 97, 105, 95, 98, 111, 115, 115, 95, 100, 105, 115, 104, 117, 105, 46, 117, 110, 105, 116, 121, 51, 100 });

        //Declarations & Definitions
        public enum Step
        {
            Step01,
            Step02,
            Step03,
            Opening,
        }

        public class Constant
        {
            public const string EyeBoneName = "Bone008";  //头部骨骼名称
        }

        //Properties
        public Step CurrentMood { get; protected set; }

        /// <summary>
        /// Whether the worm breaks off to escape; the plain worm never does.
        /// </summary>
        protected virtual bool IsEscapeTriggered()
        {
            return false;
        }
        protected List<string> actionQueue = new List<string>();
        private int curStepIndex;
        public int CurStepIndex { get { return curStepIndex; } }
        protected int actionIndex;
        public string CurrentAction { get { return actionQueue[actionIndex]; } }
        public void AdvanceAction() { actionIndex = (actionIndex + 1) % actionQueue.Count; }
        /// <summary>
        /// Advancing first when the cursor is on the last entry keeps it valid after the list
        /// shrinks by one. For example, with four entries and actionIndex 3, the cursor moves to 0
        /// before the removal. Remove drops only the first matching entry, and clearing isCrushed
        /// lets CheckCrush insert again.
        /// </summary>
        public void RemoveCrushAction() { if (actionIndex == actionQueue.Count - 1) actionIndex = (actionIndex + 1) % actionQueue.Count; actionQueue.Remove(System.Text.Encoding.ASCII.GetString(new byte[] { 67, 114, 117, 115, 104 })); isCrushed = false; }

        //激光瞄准光球
        Transform laserTransform;
        Vector3 laserPosition;
        Transform laserSource;
        public Transform BallGun { get; private set; }
        public Transform LaserTransform { get { return laserTransform; } }
        Transform[] laserNodes = new Transform[2];
        /// <summary>
        /// Slot 0 and slot 1 each pair a launch node in laserNodes with the list of target
        /// positions that CreateProjectile fires at.
        /// </summary>
        List<Vector3>[] bossMissilesTargets = new List<Vector3>[2];

        //毒雾
        public Vector3[] PoisonTarget { get { return poisonPos; } }
        GameObject poisonEffectObject;
        public GameObject PoisonEffectObject { get { return poisonEffectObject; } }
        private Transform poisonSrc;
        public Transform PoisonSrc { get { return poisonSrc; } private set { poisonSrc = value; } }
        List<BossMissileTarget> bossCrushMissilesTargets = new List<BossMissileTarget>();
        /// <summary>
        /// Filled once from scene markers in ApplyBrainTuning; OpenPoisonEffect picks a slot by
        /// index.
        /// </summary>
        Vector3[] poisonPos = new Vector3[2];

        //Crush
        public string CrushAnimation { get { return crushAninationName; } private set { crushAninationName = value; } }
        public List<GameObject> CrushEffectObjects = new List<GameObject>();
        string crushAninationName;

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.BossWorm;
        }

        //脑袋位置
        public override Vector3 HeadNamePosition
        {
            get { return GetEyePosition() + new Vector3(0.0f, 0.3f, 0.2f); }
        }

        //Methods

        public override Vector3 GetAutoAimPosition()
        {
            if (BallGun != null)
                return BallGun.position;

            return base.GetAutoAimPosition();
        }

        //Heads
        protected override string GetHeadBoneName()
        {
            return StringTable.ays(31348);
        }

        protected override void InitializeAnimation(Animation anim)
        {
            base.InitializeAnimation(anim);

            // AlwaysAnimate keeps the animation running off-screen, so the bone transforms used as
            // laser, projectile and poison origins keep moving.
            anim.cullingType = AnimationCullingType.AlwaysAnimate;

			// These are the same two keys that OpenLaser and OpenPoisonEffect read later through
			// ObjCache.GetObj. Those methods skip their effect if the download hasn't finished.
			string[] resPath = { 
				StringTable.ays(31363),
				System.Text.Encoding.ASCII.GetString(new byte[] { 101, 102, 102, 101, 99, 116, 115, 47, 101, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 46, 117, 110, 105, 116, 121, 51, 100, 47, 69, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 95, 100, 117, 113, 117, 97, 110, 95, 48, 49 })  
			};

            ABPathType abpath = ABContainer.GetABPathType(ResGroup.Game);
            ObjCache.StartDownload(resPath, abPath: abpath);
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            playerEntity.Behavior.eel = 3.0f;
            playerEntity.Behavior.eem = 3.0f;
            playerEntity.Behavior.eex = 3.0f;
            playerEntity.Behavior.eey = 2.0f;
            playerEntity.Behavior.AttackInterval = 4.0f;
            playerEntity.Behavior.efm = 1.5f;
            playerEntity.Behavior.edh = true;

            // The first child matching each name wins, and later duplicates are ignored.
            foreach (Transform node in ChildTransforms)
            {
                if (laserNodes[0] == null && node.name == System.Text.Encoding.ASCII.GetString(new byte[] { 78, 111, 100, 101, 49 }))
                {
                    laserNodes[0] = node;
                    continue;
                }

                if (laserNodes[1] == null && node.name == System.Text.Encoding.ASCII.GetString(new byte[] { 78, 111, 100, 101, 50 }))
                {
                    laserNodes[1] = node;
                    continue;
                }

                if (laserSource == null && node.name == StringTable.ays(31650))
                {
                    laserSource = node;
                    continue;
                }

                if (BallGun == null && node.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 97, 108, 108, 71, 117, 110 }))
                {
                    BallGun = node;
                    continue;
                }

                if (PoisonSrc == null && node.name == System.Text.Encoding.ASCII.GetString(new byte[] { 80, 111, 105, 115, 111, 110, 83, 114, 99 }))
                {
                    PoisonSrc = node;
                    continue;
                }

                // This test is reached only by nodes that matched nothing, so the loop stops at
                // the first non-matching node after all five are set.
                if (laserNodes[0] != null && laserNodes[1] != null && laserSource != null && BallGun != null && PoisonSrc != null)
                    break;
            }

            bossMissilesTargets[0] = new List<Vector3>();
            bossMissilesTargets[1] = new List<Vector3>();
            // FindObjectsOfTypeAll also returns inactive objects. Positions are copied once here,
            // so markers moved later aren't seen.
            foreach (BossMissileTarget target in Resources.FindObjectsOfTypeAll(typeof(BossMissileTarget)))
            {
                if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 49, 95, 115 }) || 
                    target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 49, 95, 108 }) || 
                    target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 49, 95, 109 }) || 
                    target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 49, 95, 104 }) || 
                    target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 49, 95, 106 }))
                    bossMissilesTargets[0].Add(target.transform.position);
                else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 50, 95, 108 }) ||
                         target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 50, 95, 115 }) || 
                         target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 50, 95, 109 }) || 
                         target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 50, 95, 104 }))
                    bossMissilesTargets[1].Add(target.transform.position);
                else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 55 }) ||
                         target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 52 }) ||
                         target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 51 }))
                    bossCrushMissilesTargets.Add(target);
                else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 80, 111, 105, 115, 111, 110, 84, 97, 114, 103, 101, 116, 49 }))
                    poisonPos[1] = target.transform.position;
                else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 80, 111, 105, 115, 111, 110, 84, 97, 114, 103, 101, 116, 50 }))
                    poisonPos[0] = target.transform.position;

            }
        }

        /// <summary>
        /// Starts the first phase once the spawn animation begins, so the queue is empty until this
        /// runs.
        /// </summary>
        protected override void StartBornAnimCoroutine(Animation anim)
        {
            base.StartBornAnimCoroutine(anim);

            CurrentMood = Step.Step01;
            SetupMoodActions();
        }

        protected override void OnDeath()
        {
            base.OnDeath();
            CloseLaser();
            ClosePoisonEffect();
        }

        /// <summary>
        /// Started only from the first phase setup.
        /// </summary>
        protected IEnumerator RunRemoveActionRoutine()
        {
            // This runs 3.5 s after the first mood starts. Remove takes only the first match and
            // is a no-op if a mood change already cleared the queue. actionIndex wraps to 0 only if
            // it falls past the end, so the later entries shift down under the cursor.
            yield return new WaitForSeconds(3.5f);
            actionQueue.Remove(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 48 }));
            if (actionIndex >= actionQueue.Count) actionIndex = 0;
        }

        /// <summary>
        /// Fires one projectile at each stored target for the given slot, all starting from that
        /// slot's laser node. Index must be 0 or 1.
        /// </summary>
        public void CreateProjectile(int index)
        {
            Vector3 dest = laserNodes[index].position;

            List<Vector3> tempList = bossMissilesTargets[index];
            for (int i = 0; i < tempList.Count; i++)
            {
                BossWormProjectile projectile = GameLevel.Spawn<BossWormProjectile>(this, dest, Quaternion.identity, false, null);
                projectile.SetParams(playerEntity.GetAtk(), 10000, tempList[i], 1, 0.5f);
            }
        }

        /// <summary>
        /// Needs laserSource to have been found by ApplyBrainTuning. Parenting the effect to the
        /// source bone makes it follow the bone, but its aim is set once, toward targetPos, when it
        /// opens.
        /// </summary>
        public void OpenLaser(Vector3 targetPos)
        {
            laserPosition = targetPos;

			UnityEngine.Object laser = ObjCache.GetObj(StringTable.ays(31363));

            if (laser != null)
            {
                Transform src = laserSource;
                GameObject laserObj = Instantiate(laser) as GameObject;
                laserObj.transform.position = src.position;
                laserObj.transform.rotation = src.rotation;
                laserObj.transform.parent = src;
                laserTransform = laserObj.transform;
                laserTransform.forward = (laserPosition - laserTransform.position).normalized;
            }
        }

        /// <summary>
        /// DestroyImmediate removes the effect this frame, and clearing the field makes a repeated
        /// call harmless.
        /// </summary>
        public void CloseLaser()
        {
            if (laserTransform != null)
            {
                DestroyImmediate(laserTransform.gameObject);
                laserTransform = null;
            }
        }

        float sumdamage;

        /// <summary>
        /// Casts a 0.5-radius sphere up to 10 units down from the marker and places the effect 0.2
        /// above the hit point. If nothing is hit, the marker position itself is used.
        /// </summary>
        public void OpenPoisonEffect(int index)
        {
            Object poison = ObjCache.GetObj(System.Text.Encoding.ASCII.GetString(new byte[] { 101, 102, 102, 101, 99, 116, 115, 47, 101, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 46, 117, 110, 105, 116, 121, 51, 100, 47, 69, 102, 102, 101, 99, 116, 115, 95, 104, 121, 100, 114, 97, 108, 105, 115, 107, 95, 100, 117, 113, 117, 97, 110, 95, 48, 49 }));

            if (poison != null)
            {
                Vector3 pos = poisonPos[index];
                RaycastHit hitHelper;
                if (Physics.SphereCast(pos, 0.5f, Vector3.down, out hitHelper, 10, ELayerMask.DefaultOnly))
                    pos = hitHelper.point + Vector3.up * 0.2f;

                // PoisonDamage keys off this reference, so damage runs for as long as it stays
                // set.
                poisonEffectObject = Instantiate(poison, pos, (poison as GameObject).transform.rotation) as GameObject;
            }
        }

        public void ClosePoisonEffect()
        {
            if (poisonEffectObject != null)
            {
                DestroyImmediate(poisonEffectObject);
                poisonEffectObject = null;
            }
        }

        /// <summary>
        /// Requests a looping animation with a 0.1 s fade through the behavior's ViewState fields
        /// and sets the Stat21 flag.
        /// </summary>
        public void PlayAnim(string anim)
        {
            playerEntity.Behavior.ViewState.AnimRequested = true;
            playerEntity.Behavior.ViewState.AnimName = anim;
            playerEntity.Behavior.ViewState.AnimFadeTime = 0.1f;
            playerEntity.Behavior.ViewState.AnimSubName = string.Empty;
            playerEntity.Behavior.ViewState.AnimLoop = true;
            playerEntity.Status.SetBool(StatId.Stat21, true);
        }

        /// <summary>
        /// Each phase builds its own action list. The later phases clear the old queue, reset
        /// isCrushed and set the cursor to 1, so the first action read is the second entry of the
        /// new list.
        /// </summary>
        protected virtual void SetupMoodActions()
        {
            if (CurrentMood == Step.Step01)
            {
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 48 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 50 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 50 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 49 }));
                // Removes the first queued entry after a delay, as the routine describes.
                StartCoroutine(RunRemoveActionRoutine());
            }
            else if (CurrentMood == Step.Step02)
            {
                PlayAnim(System.Text.Encoding.ASCII.GetString(new byte[] { 82, 111, 97, 114 }));
                // The cursor is set before the list is refilled. With three entries it points at
                // the second one.
                actionIndex = 1;
                actionQueue.Clear();
                isCrushed = false;
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 50 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 49 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108 }));
            }
            else if (CurrentMood == Step.Step03)
            {
                PlayAnim(System.Text.Encoding.ASCII.GetString(new byte[] { 82, 111, 97, 114 }));
                // As in the second phase, the cursor starts at index 1, here of a four-entry list.
                actionIndex = 1;
                actionQueue.Clear();
                isCrushed = false;
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 50 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 49 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108 }));
                actionQueue.Add(System.Text.Encoding.ASCII.GetString(new byte[] { 65, 116, 116, 97, 99, 107, 51 }));
            }
        }

        public new void Update()
        {
            base.Update();

            // The crush check runs before the phase check, so an entry it inserts this frame can
            // be wiped by a phase change in the same frame.
            CheckCrush();
            UpdateMoodByHealth();
            PoisonDamage();
        }

        /// <summary>
        /// Moves forward at most one phase per frame, and phases never go back. With MaxHealth
        /// 1000, the second phase starts below 700 and the third below 400. A drop from 800 to 300
        /// reaches the second phase this frame and the third on the next.
        /// </summary>
        protected virtual void UpdateMoodByHealth()
        {
            if (CurrentMood == Step.Step01)
            {
                if (Health < MaxHealth * 0.7f)
                {
                    CurrentMood = Step.Step02;
                    SetupMoodActions();
                }
            }
            else if (CurrentMood == Step.Step02)
            {
                if (Health < MaxHealth * 0.4f)
                {
                    CurrentMood = Step.Step03;
                    SetupMoodActions();
                }
            }
        }

        bool isCrushed;

        /// <summary>
        /// Inserts at most one extra action per crush. Only the first marker whose radius contains
        /// the player counts.
        /// </summary>
        void CheckCrush()
        {
            PlayerController controller = PlayerController.TheController;
            PawnBase player = controller.MyPawn;

            // Only one insertion is made until RemoveCrushAction or a mood change clears this flag,
            // so the queue never holds more than one added entry.
            if (isCrushed) return;

            if (player != null)
                if (!player.Dead)
                {
                    // Rebuilt on every scan that gets past the isCrushed guard, even when no
                    // marker matches.
                    CrushEffectObjects.Clear();
                    foreach (BossMissileTarget target in bossCrushMissilesTargets)
                    {
                        if (player.GetDistanceTo(target.transform.position) < target.radius)
                        {
                            // Places the new entry right after the current one. With three entries
                            // and actionIndex 2, offset wraps to 0. Insertion pushes the current
                            // entry to index 3, so actionIndex is set to Count - 1 = 3. The cursor
                            // stays on the same action, and the inserted one comes next after the
                            // wrap.
                            int offset = (actionIndex + 1) % actionQueue.Count;
                            actionQueue.Insert(offset, System.Text.Encoding.ASCII.GetString(new byte[] { 67, 114, 117, 115, 104 }));
                            if (offset == 0) actionIndex = actionQueue.Count - 1;
                            isCrushed = true;

                            // The animation is chosen by the matched marker's name, with a
                            // fallback for any other crush marker.
                            if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 55 }))
                                crushAninationName = System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108, 95, 103, 111, 117, 100, 105, 110, 103 });
                            else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 51 }))
                                crushAninationName = System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108, 95, 103, 117, 98, 97, 105 });
                            else if (target.name == System.Text.Encoding.ASCII.GetString(new byte[] { 66, 111, 115, 115, 87, 111, 114, 109, 77, 105, 115, 115, 105, 108, 101, 84, 97, 114, 103, 101, 116, 95, 51 }))
                                crushAninationName = System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108, 95, 105, 110, 102, 101, 115, 116, 95, 103, 117, 98, 97, 105 });
                            else
                                crushAninationName = System.Text.Encoding.ASCII.GetString(new byte[] { 69, 70, 97, 108, 108, 95, 119, 117, 100, 105, 95, 103, 117, 98, 97, 105 });

                            // Collects the matched marker and every other crush marker that shares
                            // its name.
                            CrushEffectObjects.Add(target.gameObject);
                            foreach (BossMissileTarget t in bossCrushMissilesTargets)
                            {
                                if (t != target)
                                    if (t.name == target.name)
                                        CrushEffectObjects.Add(t.gameObject);
                            }

                            break;
                        }
                    }

                }
        }

        /// <summary>
        /// Runs every frame while a poison effect exists. It damages each living non-teammate pawn
        /// whose center is within 84 units of the effect.
        /// </summary>
        void PoisonDamage()
        {
            if (poisonEffectObject != null)
            {
                Vector3 pos = poisonEffectObject.transform.position;
                // One bullet id is shared by all hits in a frame.
                long guid = BulletGUID.GenerateBulletGUID();

                foreach (PawnBase player in GameLevel.GetActors<PawnBase>())
                {
                    if (player == null || player.Dead || player.IsTeammate(this)) continue;

                    float distance = Vector3.Distance(player.CenterPosition, pos);
                    if (distance < 84)
                    {
                        // Damage per frame is attack times frame time. The fraction below 1
                        // carries over in sumdamage. For example, with attack 50 and delta 0.016,
                        // the first frame gives 0.8, so 0 is dealt and 0.8 carries. The next frame
                        // gives 1.6, so 1 is dealt and 0.6 carries. The carry is one field shared
                        // by all pawns hit in the loop.
                        float poisonDamage = TimeSource.GetDeltaTime(false);
                        float tempDamage = playerEntity.GetAtk() * poisonDamage + sumdamage;
                        float d = Mathf.Floor(tempDamage);
                        sumdamage = tempDamage - d;

                        // The parameter object comes from a pool. It is returned right after
                        // TakeDamage, so it must not be kept past that call.
                        DamageParam damage = DamageParam.Pop();
                        damage.SetParam(this.Position, Vector3.Normalize(player.Position - pos), d, global::AttackerType.Normal, this, 0, global::HitBoxPos.Body, 0, guid, 4.0f, 10.0f);
                        player.TakeDamage(damage);
                        damage.PushBack();
                    }
                }
            }
        }

    }
}
