/*
 * Manages one pooled particle effect instance. SpawnFull takes an instance from
 * xdFxManager.inst.applyFx and sets its loop flag from the requested play count. It then calls
 * BindFull to parent and place rootObject and to cache the child particle systems and animated
 * children, and RefreshScale resizes those particles from their cached starting values. SetPlaying
 * drives the root system fx, its cached children and the bind target's animation together, while
 * Close and Recycle stop playback and reset the instance for reuse. Static helpers spawn, clear
 * and recycle effects that live under a given GameObject, tracking looped ones in an xdLoopFxList
 * component.
 */
using UnityEngine;
using System;

namespace App.Effects
{
	 public class EffectPlayer{

        /// <summary>
        /// Fallback parent: BindFull uses it when there is no bind target, and Recycle and
        /// AttachToParent move rootObject back under it; when it is null those steps leave the
        /// parent unchanged.
        /// </summary>
        public Transform parentTrans;
				
		/// <summary>
		/// Set by BindToSceneObject and cleared by Recycle.
		/// </summary>
		public SceneObject bindObject;
		public GameObject bindObject2;
		
		//修正目标
		public GameObject fixSubOrgBindObject;

        public float bindHeight;//bindObject 适用
		/// <summary>
		/// When set by BindFull or BindToTarget, rootObject is parented to it, RefreshScale reads
		/// its lossyScale, and SetPlaying plays or stops its Animation along with the effect.
		/// </summary>
		public GameObject bindTarget;
		/// <summary>
		/// If set, RefreshScale takes its scale factor from this object's lossyScale instead of
		/// bindTarget's; SetupLoopFx passes the child the effect was spawned for.
		/// </summary>
		public GameObject bindTargetSubSelf;
        public GameObject rootObject;
        public GameObject fxModule;
        /// <summary>
        /// Root particle system; SetPlaying and SetPlayTimes copy its loop flag to every cached
        /// child, and BindFull caches it as one of those children.
        /// </summary>
        public ParticleSystem fx;
        /// <summary>
        /// 相对于底部的位置
        /// </summary>
        public Vector3 bindPosition = Vector3.zero;
        /// <summary>
        /// Applied as fx's local scale when BindFull has no target, and used as RefreshScale's
        /// factor in that case.
        /// </summary>
        public Vector3 bindScale = Vector3.one;
        public Quaternion bindRotation = Quaternion.identity;

        /// <summary>
        /// 循环次数  为-1时 一直循环播放
        /// </summary>
        public int playTimes = -1;
        /// <summary>
        /// 是否已经准备关闭
        /// </summary>
        public bool readyClose;
        /// <summary>
        /// 终止状态，fx.stop状态
		/// 只标识是否状态执行过stop函数
        /// </summary>
        public bool isPlay;
        /// <summary>
        /// 绑定状态 ，fx.play状态
        /// </summary>
        public bool isView;
        public bool isUsed;
		
        /// <summary>
        /// Number of filled slots in baseFxObject; while it is 0, BindFull rebuilds both child
        /// lists, and once it is positive later binds of this instance reuse them.
        /// </summary>
        private int mChildFxCount;
        private int mChildFxAnimCount;

        /// <summary>
        /// Starting capacity of the per-child arrays; BindFull enlarges them when fx has more
        /// transforms than this.
        /// </summary>
        public static readonly int MAX_SCALEINFO_COUNT = 15;
        //记录最初的数据，用于修正缩放导致数据错误的问题，缩放导致粒子大小的不宜拆分。
        private float[] m_iniParticleScale = new float[MAX_SCALEINFO_COUNT];
        private float[] m_iniParticleFStartSpeed = new float[MAX_SCALEINFO_COUNT];
        private float[] m_iniParticleGravityModifier = new float[MAX_SCALEINFO_COUNT];

        private bool[] m_isSubSizeChanged = new bool[MAX_SCALEINFO_COUNT];
        //module和动画列表
        public ParticleSystem[] baseFxObject = new ParticleSystem[EffectPlayer.MAX_SCALEINFO_COUNT];

        /// <summary>
        /// Filled by BindFull with animated particle children and with every non-particle transform
        /// except ones named "lbi"; SetPlaying activates or deactivates each of them.
        /// </summary>
        public GameObject[] baseFxAnimObject = new GameObject[EffectPlayer.MAX_SCALEINFO_COUNT];
        /// <summary>
        /// SetLocalPosition re-registers this with the zone manager after every move.
        /// </summary>
        public SceneObject sceneObject = new SceneObject();
        
        /// <summary>
        /// Set when rootObject's name contains "XDZA"; BindFull then keeps fx's local scale and
        /// RefreshScale returns without changes. Once set, it stays set for this instance.
        /// </summary>
        private bool m_isYW;
        public void SetLocalPosition(Vector3 newPos)
        {
            rootObject.transform.localPosition = newPos;
            // Re-registration follows every position change, always passing false.
            if (sceneObject != null)
            {
                sceneObject.RegisterWithZone(false);
            }
        }
        //释放
        public void Close()
        {
			// In explorer mode the effect is recycled at once; otherwise it is only marked
			// readyClose and stopped, while isUsed and the bindings stay as they are.
			if (xdFxManager.inst.inExplorerMode){
				Recycle();
				return;
			}
            readyClose = true;
            this.SetPlaying(false);
        }
        public void AttachToParent()
        {
            if (parentTrans)
            {
                rootObject.transform.parent = parentTrans;
            }
        }
        //预定一个绑定的目标
        public void BindToTarget( GameObject lp0 ){
			
			// Unlike BindFull, this only reparents and zeroes position and rotation; the child
			// cache, bindPosition, bindScale and bindTargetSubSelf are left as they were, and fx's
			// scale goes back to one.
			bindTarget = lp0;
			
            rootObject.transform.parent = lp0.transform;
            this.SetLocalPosition(Vector3.zero);
            rootObject.transform.localRotation = Quaternion.identity;
            fx.transform.localScale = Vector3.one;
        }

        //释放玩
        public void Recycle()
        {
            // playTimes becomes 0 rather than -1, the three flags go false, playback stops through
            // SetPlaying(false), and all three bind references are dropped.
            if (parentTrans)
            {
                rootObject.transform.parent = parentTrans;
            }
            isPlay = false;
			isUsed = false;
			
			readyClose = false;
			playTimes = 0;
			
			this.SetPlaying(false);
			
			bindTarget = null;
			bindObject = null;
			bindObject2 = null;
        }

        /// <summary>
        /// 判断用
        /// </summary>
        /// <returns></returns>
        public bool AllParticlesStopped()
        {
            // Sums live particles over the cached children, fx itself included; the result is true
            // when the sum is zero, which also holds before BindFull has cached anything.
            int pp = 0;
            for (int i = 0; i < mChildFxCount; i++)
            {
                pp += baseFxObject[i].particleCount;
            }
            return pp <= 0;
        }
        //播放 停止
        public void SetPlaying(bool isPlay){
			
            if (isPlay)
            {
				
				// Play branch: the bind target's animation starts first, then each cached animated
				// child is activated and given Loop or Once wrap to match fx.loop.
				if ( bindTarget != null && bindTarget.animation != null )
					bindTarget.animation.Play();
				
                for (int i = 0; i < mChildFxAnimCount; i++)
                {
                    baseFxAnimObject[i].SetActive(true);
                    if (baseFxAnimObject[i].animation)
                    {
                        if (fx.loop)
                        {
                            baseFxAnimObject[i].animation.wrapMode = WrapMode.Loop;
                        }
                        else
                        {
                            baseFxAnimObject[i].animation.wrapMode = WrapMode.Once;
                        }
                        baseFxAnimObject[i].animation.Play();
                    }
                }
                if (fx)
                {
                    for (int i = 0; i < mChildFxCount; i++)
                    {
                        // Children take fx's loop flag before fx.Play, so a looping root plays
                        // looping children.
                        baseFxObject[i].loop = fx.loop;
						
                        // Children whose name contains "_parworld_" are simulated to time 0 with
                        // restart set and their own children excluded, resetting them before
                        // fx.Play starts the tree.
                        if (baseFxObject[i].name.Contains("_parworld_"))
                        {
                            baseFxObject[i].Simulate(0.0f, false, true);
                        }
                    }
                    fx.Play();
                }
            }
            else
            {
                if (fx)
                {
                    // Stop branch: fx stops emitting, then every cached child other than fx loses
                    // its loop flag so it ends after its current cycle.
                    fx.Stop();

                    bool blRd = false;
                    for (int i = 0; i < mChildFxCount; i++) { 
                        // Casting to object compares references directly, bypassing
                        // UnityEngine.Object's overloaded equality; this skips fx, which BindFull
                        // stores among the children.
                        if ( (object)fx != (object)baseFxObject[i] ) {
                            if ( baseFxObject[i].particleCount == 0 ) blRd = true;
                            baseFxObject[i].loop = false;
                        }
                    }
                    
                    // Particles are wiped at once when fx is not looping or when at least one
                    // child other than fx already has zero particles; a looping effect whose other
                    // children all still hold particles keeps them and lets them fade.
                    if ( blRd || !IsLooping() ) fx.Clear();
                }

				if ( bindTarget != null && bindTarget.animation != null )
					bindTarget.animation.Stop();

				
                // Animated children are stopped and then deactivated, so the next play branch has
                // to reactivate them.
                for (int i = 0; i < mChildFxAnimCount; i++)
                {
                    if (baseFxAnimObject[i].animation) baseFxAnimObject[i].animation.Stop();
                    baseFxAnimObject[i].SetActive(false);
                }
            }
        }

        public bool IsPlaying()
        {
            return fx && fx.isPlaying;
        }
		
        public static EffectPlayer Spawn(string name, GameObject lp0, bool isLive, int loopTimes)
        {
            return SpawnFull(name, lp0, null, Vector3.zero, Vector3.one, Quaternion.identity, isLive, loopTimes);
        }


        public static EffectPlayer SpawnAt(string name, Vector3 pos, Vector3 scale, Quaternion quaternion, bool isLive, int loopTimes)
        {
            // With no target, BindFull places the effect at pos under parentTrans with the given
            // scale and rotation.
            return SpawnFull(name, null, null, pos, scale, quaternion, isLive, loopTimes);
        }

        public static void SetupLoopFx( GameObject lo )
        {
            // Clears any earlier setup first, so calling this twice does not leave two lists of
            // child effects.
            ClearLoopFx(lo);
            xdLoopFxList subs = null;

            Transform lt = lo.transform;
            // The xdLoopFxList component is added only when lo has children; without one, neither
            // child effects nor lo's animation are started.
            if ( lt.childCount > 0 ){
            	subs = lo.AddComponent<xdLoopFxList>();
            }
            if (subs)
            {
                for (int i = 0, ln = lt.childCount; i < ln; i++)
                {
                    Transform tr = lt.GetChild(i);
                    if (tr)
                    {
                        string s0 = tr.gameObject.name;
                        // Each direct child whose name contains "XDPA" gets an effect spawned
                        // under that same name, bound to lo, scaled from the child and looping
                        // forever (-1).
                        if ( s0.Contains( "XDPA" ) ){
							
							EffectPlayer loEmit = SpawnFull( s0,lo,tr.gameObject,Vector3.zero,Vector3.one,Quaternion.identity,true,-1 );
							
							if ( loEmit != null )
								subs.list.Add( loEmit );
	                        
	                    }
                    }
                }
                if (lo.animation)
                {
                    string s123 = lo.name.ToLower();
                    if (s123.Contains("loop"))
                    {
                        lo.animation.wrapMode = WrapMode.Loop;
                    }
                    else
                    {
                        lo.animation.wrapMode = WrapMode.Once;
                    }
                    lo.animation.Play();
                }
            }
        }
        
		
		/// <summary>
		/// Stops lo's animation, then closes each tracked effect and wipes its particles before the
		/// list component removes itself.
		/// </summary>
		public static void ClearLoopFx( GameObject lo ){
			
            if (lo.animation)
            {
				lo.animation.Stop();
            }
			
            xdLoopFxList subs = lo.GetComponent<xdLoopFxList>();
            if (subs)
            {
				EffectPlayer lEmit = null;
                for (int i = 0; i < subs.list.Count; i++)
                {
					lEmit = subs.list[i];
					
					// Close alone can leave a looping effect's particles fading out, so Clear
					// removes them right away.
					lEmit.Close();
					
					if ( lEmit.fx != null )
						lEmit.fx.Clear();
                }
                subs.destroySelf();
            }
		}
		
		public static void RecycleChildren( GameObject lo ){
			
			int i = 0;
            EffectPlayer lEmit = null;
			// After each recycled pooled effect the scan restarts at index 0, because Recycle can
			// reparent rootObject and change the child list; the loop ends once a pass over all
			// children finds none.
			while(i < lo.transform.childCount){
				
				GameObject l0 = lo.transform.GetChild(i).gameObject;
				lEmit = xdFxManager.inst.getInPoolFx( l0 );
				if ( lEmit != null ){
					
					lEmit.Recycle();
					
					if ( lEmit.fx != null )
						lEmit.fx.Clear();
					
					i = 0;
				}else
                    i++;
            }
		}

		public static EffectPlayer SpawnFull( string name, GameObject lp0, GameObject subSelf, Vector3 pos, Vector3 scale, Quaternion quaternion,bool isLive,int loopTimes ){
			
            // applyFx can return null, in which case nothing is set up and null is returned.
            EffectPlayer hp = xdFxManager.inst.applyFx(name);

            if (hp != null)
            {
                hp.isPlay = true;
                hp.playTimes = loopTimes;
                // Cleared so that an alignment target left from an earlier use is not applied by
                // RefreshScale.
                hp.fixSubOrgBindObject = null;
                // Any negative loopTimes loops forever; zero or more plays without looping.
                if ( loopTimes < 0 )
                    hp.fx.loop = true;
                else
                    hp.fx.loop = false;
                // Binding comes before RefreshScale because the scale factor is read from the bind
                // target set here.
                hp.BindFull( lp0,subSelf,pos,scale,quaternion );
				hp.RefreshScale();
				
				// In explorer mode playback starts immediately unless loopTimes is 0; otherwise
				// the caller starts it with SetPlaying(true).
				if ( xdFxManager.inst.inExplorerMode && loopTimes != 0 ){
					hp.SetPlaying( true );
				}
            }
            return hp;
        }
		/// <summary>
		/// Stores t so RefreshScale repeats the alignment later; passing null clears it without
		/// changing fx's current direction.
		/// </summary>
		public void AlignForward( GameObject t ){
			
			fixSubOrgBindObject = t;
			
			if ( fixSubOrgBindObject ){
				
				fx.transform.forward = fixSubOrgBindObject.transform.forward;
			}
		}
		
        public void SetPlayTimes( int loopTimes )
        {
            // Only exactly -1 turns looping on here, while SpawnFull loops on any negative value;
            // for example, -2 loops after SpawnFull but not after SetPlayTimes(-2).
            if (loopTimes == -1)
            {
                fx.loop = true;
                playTimes = loopTimes;
            }
            else
            {
                fx.loop = false;
                playTimes = loopTimes;
            }
            for (int i = 0; i < mChildFxCount; i++)
            {
                baseFxObject[i].loop = fx.loop;
            }
            for (int i = 0; i < mChildFxAnimCount; i++)
            {

                // Only animated children currently active in the hierarchy get their wrap mode
                // updated and are restarted.
                if (baseFxAnimObject[i].activeInHierarchy)
                {
                    baseFxAnimObject[i].SetActive(true);
                    if (baseFxAnimObject[i].animation)
                    {
                        if (fx.loop)
                        {
                            baseFxAnimObject[i].animation.wrapMode = WrapMode.Loop;
                        }
                        else
                        {
                            baseFxAnimObject[i].animation.wrapMode = WrapMode.Once;
                        }
                        baseFxAnimObject[i].animation.Play();
                    }
                }
            }
        }
        public bool IsLooping()
        {
            return fx && fx.loop;
        }
		
		
		//特效部分
		//参数传入
		//设置动起来的特效参数
        public void BindFull(GameObject _target, GameObject subFx, Vector3 _pos, Vector3 _scale,Quaternion _quaternion)
        {
            // The child cache is built only while mChildFxCount is 0; later binds reuse it as it
            // stands.
            if (mChildFxCount < 1)
            {
                mChildFxCount = 0;
                mChildFxAnimCount = 0;

                // The wrap mode for animated children is fixed from fx.loop at the time the cache
                // is built.
                WrapMode copModel = (fx.loop == false) ? WrapMode.Once : WrapMode.Loop;

                // GetComponentsInChildren includes fx's own transform and, by default, only active
                // objects; each transform fills at most one slot per list, so its count is a
                // sufficient capacity, and 20 transforms grow all six arrays to 20.
                Transform[] lts = fx.transform.GetComponentsInChildren<Transform>();
                if (lts.Length > baseFxObject.Length || lts.Length > baseFxAnimObject.Length)
                {
                    int cap = lts.Length;
                    Array.Resize(ref baseFxObject, cap);
                    Array.Resize(ref baseFxAnimObject, cap);
                    Array.Resize(ref m_iniParticleScale, cap);
                    Array.Resize(ref m_iniParticleFStartSpeed, cap);
                    Array.Resize(ref m_iniParticleGravityModifier, cap);
                    Array.Resize(ref m_isSubSizeChanged, cap);
                }
                for (int i = 0, ln = lts.Length; i < ln; i++)
                {
                    Transform t = lts[i];

                    //分粒子和动画方式执行
                    ParticleSystem p = t.GetComponent<ParticleSystem>();
                    // A particle child is cached with its starting size, speed and gravity
                    // modifier so RefreshScale can scale from these originals; if it also has an
                    // Animation, it goes into the animation list too.
                    if (p)
                    {
                        baseFxObject[mChildFxCount] = p;

                        m_iniParticleScale[mChildFxCount] = p.startSize;
                        m_iniParticleFStartSpeed[mChildFxCount] = p.startSpeed;

                        m_iniParticleGravityModifier[mChildFxCount] = p.gravityModifier;

                        mChildFxCount++;

                        //子节点是否有动画
                        if (t.gameObject.animation)
                        {
                            baseFxAnimObject[mChildFxAnimCount] = t.gameObject;
                            if (baseFxAnimObject[mChildFxAnimCount].animation)
                            {
                                baseFxAnimObject[mChildFxAnimCount].animation.wrapMode = copModel;
                            }
                            mChildFxAnimCount++;
                        }
                    }
                    else if (t.name != "lbi")
                    {
                        baseFxAnimObject[mChildFxAnimCount] = t.gameObject;
                        if (baseFxAnimObject[mChildFxAnimCount].animation)
                        {
                            baseFxAnimObject[mChildFxAnimCount].animation.wrapMode = copModel;
                        }
                        mChildFxAnimCount++;
                    }
                }
            }

            bindTarget = _target;
            bindPosition = _pos;
            bindRotation = _quaternion;
            bindScale = _scale;

            bindTargetSubSelf = subFx;

			if ( rootObject.name.Contains( "XDZA" ) )
				m_isYW = true;

            // With a target, the effect sits at the target's origin with identity rotation and
            // unit scale; the stored position, rotation and scale are not applied.
            if (bindTarget)
            {
                rootObject.transform.parent = bindTarget.transform;
                this.SetLocalPosition(Vector3.zero);
                rootObject.transform.localRotation = Quaternion.identity;
                fx.transform.localScale = Vector3.one;
            }
            else
            {
                // Without a target, bindPosition and bindRotation are set as local values under
                // parentTrans, or under the current parent if parentTrans is null.
                if (parentTrans)
                {
                    rootObject.transform.parent = parentTrans;

                }
                this.SetLocalPosition(bindPosition);
                rootObject.transform.localRotation = bindRotation;
				
				//是法源，不修正大小
				if ( !m_isYW ){
					
					fx.transform.localScale = bindScale;
					
				}
            }
        }
		
		//在限定动起来的特效再调整过下放缩比例
		public void RefreshScale()
        {
			//是法源不修正
			if ( m_isYW ){

				return;
			}

            // The scale factor uses only the x component, taken from bindTargetSubSelf, else
            // bindTarget, else bindScale.
            Vector3 v3 = Vector3.zero;
            if (bindTarget)
            {

                if (bindTargetSubSelf == null)
                {
                    v3 = bindTarget.transform.lossyScale;
                }
                else
                {
                    v3 = bindTargetSubSelf.transform.lossyScale;
                }
            }
            else
            {
                v3 = bindScale;
            }


            float fp;
            for (int i = 0, ln = mChildFxCount; i < ln; i ++ )
            {
            	
            	fp = m_iniParticleScale[i] * v3.x;
                // New values come from the cached originals, so repeated calls do not compound: an
                // original size 0.5, speed 4 and gravity 1 with x = 2 give 1, 8 and 2. Speed and
                // gravity are updated only when the size differs.
                if (baseFxObject[i].startSize != fp)
                {
                    baseFxObject[i].startSize = fp;
                    baseFxObject[i].startSpeed = m_iniParticleFStartSpeed[i] * v3.x;

                    baseFxObject[i].gravityModifier = m_iniParticleGravityModifier[i] * v3.x;

                }
            }
			
            //修正目标方向
            if ( fixSubOrgBindObject != null ){
				
				fx.transform.forward = fixSubOrgBindObject.transform.forward;
			}
        }

        //将特效绑定到回合制对象上
        public void BindToSceneObject(SceneObject o)
        {

            bindObject = o;

            // The object's world position raised by bindHeight is passed to SetLocalPosition as a
            // local position.
            Vector3 v3 = bindObject.obj.transform.position;
            v3.y += bindHeight;

            this.SetLocalPosition(v3);

            // BoundsCollider may create the "lbi" label and a BoxCollider on it; the cast requires
            // the collider it returns to be a BoxCollider.
            BoxCollider cld = (BoxCollider)o.BoundsCollider;
            // A box 2.5 units tall gives fp = 2, which becomes fx's start size, its uniform local
            // scale and the start size of each direct particle child; deeper descendants are not
            // changed.
            float fp = cld.bounds.size.y * 0.8f;


            fx.startSize = fp;
            fx.transform.localScale = new Vector3(fp, fp, fp);

            for (int i = 0, ln = fx.transform.GetChildCount(); i < ln; i++)
            {
                Transform lt = fx.transform.GetChild(i);
                if (lt)
                {
                    ParticleSystem child = lt.GetComponent<ParticleSystem>();
                    if (child)
                    {
                        child.startSize = fp;
                    }
                }
            }
        }
        //将特效绑定到回合制对象上
        public void BindToPlainObject(GameObject o)
        {

            bindObject2 = o;

            // Uses the object's world position and sets fx's start size to 1; direct particle
            // children get unit local scale, while their start sizes are left alone.
            this.SetLocalPosition(bindObject2.transform.position);

            fx.startSize = 1;

            for (int i = 0, ln = fx.transform.GetChildCount(); i < ln; i++)
            {
                Transform lt = fx.transform.GetChild(i);
                if (lt)
                {
                    ParticleSystem child = lt.GetComponent<ParticleSystem>();
                    if (child)
                    {
                        child.transform.localScale = Vector3.one;
                    }
                }
            }
        }
	 }
}
