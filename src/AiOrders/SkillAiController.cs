/*
 * Drives a role's automatic skill casting. Initialize reads the skill list from the manager's
 * role, turns on aura skills and enables random casting only when at least one non-aura skill
 * exists. Once every non-aura skill is ready, ExecuteAiSkill collects the skills whose configured
 * condition groups pass and picks one at random. It then casts that skill, choosing a target for
 * friendly or any-side skills. Condition strings are parsed once per skill template ID and cached.
 * mSkillTarget is shared state: condition checks reset and set it, each candidate records it, and
 * the chosen candidate's value is restored before casting.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using App.Effects;
using Attributes;
using Equipment;
using App.Inventory;
using Game.Core;

namespace AiOrders
{
	public class SkillAiController
	{
		public lgRoleAIMag AiManager;//检测技能的角色.
		private xdBaseRoleLogic My;
		public int SkillNum;//角色技能数量.

		public int AuraSkillNum;//自带buff技能数量

		public int HandSkillNum;//非自带buff的增益技能数量;

		public float ThinkSkillCD;//每次释放技能后增加冷却 暂定1-2秒;
		private float mThinkTime;

		public AiBehaviourOption SetSkillOrder;
		/// <summary>
		/// Keyed by skill template ID; each entry is the list of condition groups, each group an
		/// array of conditions, and each condition an int array of kind, chance percent, then
		/// kind-specific arguments.
		/// </summary>
		private Dictionary<int,List<int[][]>> mSkillAiCache=new Dictionary<int, List<int[][]>>();//技能AI
		private xdBaseRoleLogic mSkillTarget;

		//取技能列表时 把可用技能 加入 可选列表
		private List<int> mCandidateSkills=new List<int>();//可选技能列表.
		/// <summary>
		/// Parallel to mCandidateSkills: entry n is the target recorded when skill n passed its
		/// checks, so both lists must be added to and cleared together.
		/// </summary>
		private List<xdBaseRoleLogic> mCandidateTargets=new List<xdBaseRoleLogic>();//技能选择目标

		public bool UseRoleSkillAI=true;

		public SkillAiController(){}
		#region  技能AI系统接口 包含 技能开关列表;
		/// <summary>
		/// 初始化技能AI
		/// </summary>
		public bool Initialize()
		{
			// Copied once here, so later changes on the manager are not seen by this controller.
			UseRoleSkillAI=AiManager.UseRoleSkillAI;
			bool bRet=false;//返回值
			SkillNum=AiManager.MyLogic.mSkillList.Count;

			AuraSkillNum=0;
			HandSkillNum=0;
			for(int i=0;i<SkillNum;i++)
			{
				if(AiManager.MyLogic.mSkillList[i].clickMode==SkillCastKind.scAura)
				{
					AiManager.MyLogic.mSkillList[i].openAura(true);
					AuraSkillNum++;
				}
			}
			// For example, 4 skills with 1 aura leave 3 manual skills.
			HandSkillNum=SkillNum-AuraSkillNum;

			// Only manual skills decide the mode; a role with only aura skills never casts through
			// ExecuteAiSkill.
			if(HandSkillNum<=0)
			{
				SetSkillOrder=AiBehaviourOption.AIBONull;
				
			}
			else
			{
				SetSkillOrder=AiBehaviourOption.AIBOAutoRandomSkill;
				bRet=true;
			}

			mThinkTime=ThinkSkillCD;

			// My is set only here, so Initialize must run before ExecuteAiSkill or any check that
			// reads My.
			My=AiManager.MyLogic;



			return bRet;
		}
		/// <summary>
		/// 开始执行AI自由释放攻击技能
		/// </summary>
		public void ExecuteAiSkill()
		{
			int index=-1;
	
			if(SetSkillOrder==AiBehaviourOption.AIBOAutoRandomSkill)
			{
				// Casting waits until every non-aura skill is in the Ready state.
				if(IsAnySkillBusy())
					return;
				 index=SelectSkillIndex();
				 
				if(index!=-1)
				{

					// index points into the candidate list and is mapped back to the position in
					// the role's skill list.
					xdSkillBase st=My.mSkillList[mCandidateSkills[index]];

					// Skills for our side or anyone need target handling; all other skills are
					// cast at whatever target the role already has.
					if(st.skTpl.sttType==SkillTeamTarget.stt_ours||st.skTpl.sttType==SkillTeamTarget.stt_anyone)
					{
						// When the current target exists and is not hostile, none of the branches
						// below run and no skill is set this call.
						if(My.attackTarget==null||My.checkTargetRelative(My.attackTarget)==RelationKind.against)
						{
							// mSkillTarget holds the target recorded by the condition group that
							// let this skill pass.
							if(mSkillTarget!=null)
							{
								// A self-targeted cast skips chooseTarget so the current target is
								// kept.
								if(mSkillTarget==My)
								{
									My.setActionSkill(mCandidateSkills[index]);
								}
								else
								{
									My.chooseTarget(mSkillTarget.footMan);
									My.setActionSkill(mCandidateSkills[index]);
								}

							}
							else if(st.skTpl.sttType==SkillTeamTarget.stt_ours)
							{
								List<xdBaseRoleLogic> mys=new List<xdBaseRoleLogic>();
								mys=BattleData.inst.B(My);
								if(mys.Count>0)
								{
									// The int overload excludes the maximum, so ri runs from 0 to
									// Count-1.
									int ri=UnityEngine.Random.Range(0,mys.Count);
									My.chooseTarget(mys[ri].footMan);
									My.setActionSkill(mCandidateSkills[index]);

								}
							}
							else
							{
								// An any-side skill with no recorded target is cast without
								// changing the target.
								My.setActionSkill(mCandidateSkills[index]);
							}

						}
					}
					else
					{
						My.setActionSkill(mCandidateSkills[index]);
					}
					
				}
			}
			
		}
		/// <summary>
		/// 检测结束
		/// </summary>
		public void Reset()
		{
			
		}
		/// <summary>
		/// 销毁
		/// </summary>
		public void Cleanup()
		{
			
		}
		/// <summary>
		/// 检测符合条件的技能AI
		/// </summary>
		private int SelectSkillIndex()
		{
			int index=-1;
			// Both lists are cleared together so their indices stay aligned.
			mCandidateSkills.Clear();
			mCandidateTargets.Clear();

			CollectUsableSkills();

			if(mCandidateSkills.Count>0)
			{
				// Exclusive maximum: with 3 candidates the pick is 0, 1 or 2.
				index=UnityEngine.Random.Range(0,mCandidateSkills.Count);
			}

			if(index!=-1)
			{
				// Restores the chosen skill's target, because later checks in the collection pass
				// overwrite mSkillTarget.
				mSkillTarget=mCandidateTargets[index];
			}
			
			return index;
		}
		/// <summary>
		/// 从所有技能里筛选出达到触发条件的技能
		/// </summary>
		private void CollectUsableSkills()
		{
			for(int i=0;i<SkillNum;i++)
			{
				// Static skills and skills whose template is not open are skipped.
				if(My.mSkillList[i].clickMode!=SkillCastKind.scStatic&&My.mSkillList[i].skTpl.isOpen)
				{
					///-----------------自带技能,冷却中技能直接排除---------------------------
					if(My.mSkillList[i].clickMode!=SkillCastKind.scAura&&!My.mSkillList[i].mIsCommonSkill)
					{
						xdSkillBase skill=My.mSkillList[i];
                     
						if(skill.mCoolDownAge>0)
						{ 
							continue;
						}

						if(!CanUseSkill(skill))//技能AI检测不通过直接排除
						{
							continue;
						}

						mCandidateSkills.Add(i);
						// Stores mSkillTarget as the last passing condition group left it.
						mCandidateTargets.Add(mSkillTarget);

					}
				}
			}
		}
		/// <summary>
		/// Returns true when any condition group of the skill passes: groups are joined by OR and
		/// the conditions inside a group by AND. The string splits on ';' into groups, on '&amp;'
		/// into conditions and on ',' into integers. For example "3,50,30&amp;1,100,0;0,100" yields
		/// two groups, [[3,50,30],[1,100,0]] and [[0,100]].
		/// </summary>
		public bool CanUseSkill(xdSkillBase skill)
		{
			bool bRet=false;

			int Id=0;

			List<int[][]> Ais=new List<int[][]>();

			if(mSkillAiCache.ContainsKey(skill.skTpl.ID))
			{
				Ais=mSkillAiCache[skill.skTpl.ID];
			}
			else
			{
				string[] Data;
				string groupAi=skill.skTpl.ai_param;
				// A per-role config can replace the template's string for this skill; an empty
				// result or "0" keeps the template's string.
				if(UseRoleSkillAI)
				{
					int sId=(int)AiManager.thisRoleData.prop.ID;
					RoleAiConfig prop=ConfigManager.Ins.b(sId);
					if(prop!=null)
					{

						string rooleAi=GetRoleSkillAi(skill.skTpl.ID, prop);

						if(rooleAi!=string.Empty&&rooleAi!="0")
						{
							groupAi=rooleAi;
						}
					}
				}
				
				// Every piece must parse as an integer; int.Parse throws otherwise, and the cache
				// entry is only added after parsing finishes.
				Data=groupAi.Split (new char[]{';'});


				foreach(string key1 in Data)
				{

					
					string[] GroupsData=key1.Split(new char[]{'&'});
					
					
					int[][] GroupData= new int[GroupsData.Length][];
					
					for(int i=0;i<GroupsData.Length;i++)
					{

						string[] pr=GroupsData[i].Split(new char[]{','});
						int len=pr.Length;
						int[] param=new int[len];
						for(int p=0;p<len;p++)
						{
							param[p]=int.Parse(pr[p]);
						}
						GroupData[i]=param;
					}

					Ais.Add(GroupData);
				}
				mSkillAiCache.Add(skill.skTpl.ID,Ais);
			}

			Id=0;
			// Stops at the first passing group, so mSkillTarget reflects that group.
			while(Id<Ais.Count)
			{
				if(CheckConditionGroup(Ais[Id]))
				{
					bRet=true;
					break;
				}
				Id++;
			}

			
			return bRet;
		}
		
		/// <summary>
		/// Returns the ai_param in the same slot as the matching skill id; if no slot matches, the
		/// loop ends with i at 4 and the empty string is returned.
		/// </summary>
		private string GetRoleSkillAi(int skillid,RoleAiConfig config)
		{
			int[] skillids=new int[4]{config.skill_id1 ,config.skill_id2 ,config.skill_id3 , config.skill_id4};
			string[] ais =new string[4]{config.ai_param1,config.ai_param2,config.ai_param3,config.ai_param4};
			int i=0;
			for(;i<skillids.Length;i++)
			{
				if(skillids[i]== skillid)
				{
					break;
				}
			}
			if(i<ais.Length)
			{
				return ais[i];
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Each condition first rolls a chance, then runs its kind's check, and the loop stops at
		/// the first failure. An empty group returns false, and a kind not handled by the switch
		/// passes once its roll succeeds. Within a group a later passing condition overwrites the
		/// target set by an earlier one.
		/// </summary>
		private bool CheckConditionGroup(int[][] ai)
		{
			bool bRet=false;//大条件检测返回值
		
			int Count=ai.Length;//一个大条件下的小条件数量;

			// Reset so the target comes only from conditions in this group; if none of them sets
			// it, it stays null.
			mSkillTarget=null;//选取小条件判断为真时的天赋来源

			for(int i=0;i<Count;i++)
			{ 
				int[] param=ai[i];
				// Yields 1 to 100, so param[1] acts as a percent: 30 passes on 30 of 100 rolls,
				// 100 always passes and 0 never does.
				int ran=UnityEngine.Random.Range(1,101);//检测概率;

				if(ran<=param[1])
				{
					bRet=true;//如果小条件概率小于随机概率,继续进行检测;
				}
				else
				{
					bRet=false;//小条件概率小于随机概率直接返回小条件检测失败;
				}


				if(bRet)//小条件概率检测通过;
				{

					// The second argument of the life, distance and range checks is 1 for the
					// Above kinds and -1 for the Below kinds.
					ConditionKind tech=(ConditionKind)param[0];
					switch(tech)
					{
					case ConditionKind.ConditionNull:
						bRet=true;
						break;
					case ConditionKind.TargetLifeAbove:
						if(My!=null&&My.attackTarget!=null)
						{
							bRet=AiFunctions.inst.CheckRoleLife(My.attackTarget,1,param[2]);
							if(bRet)mSkillTarget= My.attackTarget;

						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetLifeBelow:
						if(My!=null&&My.attackTarget!=null)
						{
							bRet=AiFunctions.inst.CheckRoleLife(My.attackTarget,-1,param[2]);
							if(bRet)mSkillTarget= My.attackTarget;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.MyLifeAbove:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckRoleLife(My,1,param[2]);
							if(bRet)mSkillTarget=My;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.MyLifeBelow:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckRoleLife(My,-1,param[2]);
							if(bRet)mSkillTarget=My;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.FriendLifeAbove:
						if(My!=null)
						{
							// The friend checks may fill mSkillTarget through the ref argument
							// instead of it being set here.
							bRet=AiFunctions.inst.CheckFriendLife(My,1,param[2],ref mSkillTarget);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.FriendLifeBelow:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckFriendLife(My,-1,param[2],ref mSkillTarget);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetDisAbove:
                        if (My != null && My.attackTarget != null)
						{
							 bRet= AiFunctions.inst.CheckRoleToTagDis(My,My.attackTarget,1,param[2]);
							 if(bRet)mSkillTarget=My.attackTarget;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetDisBelow:
						if(My!=null&&My.attackTarget!=null)
						{
							bRet= AiFunctions.inst.CheckRoleToTagDis(My,My.attackTarget,-1,param[2]);
							if(bRet)mSkillTarget=My.attackTarget;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetRangeEnemyAbove:
						if(My!=null&&My.attackTarget!=null)
						{
							// The range-count kinds leave mSkillTarget untouched.
							bRet=AiFunctions.inst.CheckRangeHasRoleNum(My,My.attackTarget,param[2],1,param[3],RelationKind.against);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetRangeEnemyBelow:
						if(My!=null&&My.attackTarget!=null)
						{
							bRet=AiFunctions.inst.CheckRangeHasRoleNum(My,My.attackTarget,param[2],-1,param[3],RelationKind.against);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.MyRangeEnemyAbove:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckRangeHasRoleNum(My,My,param[2],1,param[3],RelationKind.against);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.MyRangeEnemyBelow:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckRangeHasRoleNum(My,My,param[2],-1,param[3],RelationKind.against);
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetHasDebuff:
						if(My!=null&&My.attackTarget!=null)
						{
							bRet=AiFunctions.inst.CheckRoleHasSomeBuff(My.attackTarget,param[2]);
							if(bRet)mSkillTarget=My.attackTarget;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.MeHasDebuff:
						if(My!=null)
						{
							bRet=AiFunctions.inst.CheckRoleHasSomeBuff(My,param[2]);
							if(bRet)mSkillTarget=My;
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetCareerIs:
						if(My!=null&&My.attackTarget!=null)
						{


							// The component on the target's object is preferred; the lookup by
							// footMan name is only a fallback, and a miss on both fails the
							// condition.
							lgRoleAIMag targetAI=My.attackTarget.gameObject.GetComponent<lgRoleAIMag>();
							if(targetAI==null)
							{
								targetAI=BattleData.inst.MyAiObjMag.Find(My.attackTarget.footMan.name);
								
							}
							if(targetAI!=null)
							{
								bRet=(targetAI.thisRoleData.prop.hero_career==param[2]);
								if(bRet)mSkillTarget=My.attackTarget;
							}
							else
							{
								bRet=false;
							}
							
						}
						else
						{
							bRet=false;
						}
						
						break;
					case ConditionKind.MeCareerIs:
						if(My!=null)
						{
                            lgRoleAIMag targetAI = My.gameObject.GetComponent<lgRoleAIMag>();
                            if (targetAI == null)
                            {
								targetAI=BattleData.inst.MyAiObjMag.Find(My.footMan.name);

                            }
							if(targetAI!=null)
							{
								bRet=(targetAI.thisRoleData.prop.hero_career==param[2]);
								if(bRet)mSkillTarget=My;
							}
							else
							{
								bRet=false;
							}
							
						}
						else
						{
							bRet=false;
						}
						
						break;
					case ConditionKind.TargetAttackType:
                        if (My != null && My.attackTarget != null)
						{

							lgRoleAIMag targetAI = My.attackTarget.gameObject.GetComponent<lgRoleAIMag>();
							if(targetAI==null)
							{
								targetAI=BattleData.inst.MyAiObjMag.Find(My.attackTarget.footMan.name);

							}
							if(targetAI!=null)
							{
								bRet=((int)targetAI.thisRoleData.prop.rat==param[2]);
								if(bRet)mSkillTarget=My.attackTarget;
							}
							else
							{
								bRet=false;
							}
							
						}
						else
						{
							bRet=false;
						}
						
						break;
					case ConditionKind.MeAttackType:
						if(My!=null)
						{
                           
                            lgRoleAIMag targetAI = My.gameObject.GetComponent<lgRoleAIMag>();
                            if (targetAI == null)
                            {
								targetAI=BattleData.inst.MyAiObjMag.Find(My.footMan.name);

                            }
							if(targetAI!=null)
							{
								bRet=((int)targetAI.thisRoleData.prop.rat==param[2]);
								if(bRet)mSkillTarget=My;
							}
							else
							{
								bRet=false;
							}
							
						}
						else
						{
							bRet=false;
						}
						break;
					case ConditionKind.TargetIsTa:
						if(My!=null&&My.attackTarget!=null)
						{
                            lgRoleAIMag targetAI = My.attackTarget.gameObject.GetComponent<lgRoleAIMag>();
                            if (targetAI == null)
                            {
								targetAI=BattleData.inst.MyAiObjMag.Find(My.attackTarget.footMan.name);
                            }
							if(targetAI!=null)
							{
								bRet=(targetAI.Ta_Type==0||targetAI.Ta_Type==1);
								if(bRet)mSkillTarget=My;
							}
							else
							{
								bRet=false;
							}
							
						}
						else
						{
							bRet=false;
						}
						break;
					}
				}
				// Stops at the first failing condition, so the group fails as a whole.
				if(!bRet)
					break;
			}
			return bRet;
		}
		//是否有非自带buff技能未处于就绪状态
		public bool IsAnySkillBusy(){
            // Also counts static and common skills that are never candidates, so any of them not
            // Ready also blocks casting.
            for (int i = 0; i < SkillNum; i++ )
			{
				if (My.mSkillList[i].clickMode != SkillCastKind.scAura)
				{
					if (My.mSkillList[i].state != xdSkillBase.StateType.Ready) {
						return true;
					}
				}
			}
			return false;
		}
		#endregion
	}
}
