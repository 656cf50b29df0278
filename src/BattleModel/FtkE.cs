/*
 * Codes for ranking, mail, mail actions and platform; RankingKind's default, 0, is Liansheng, not
 * none.
 */
namespace BattleModel{public enum RankingKind{none=-0x1,Liansheng=0x0,paiming=0x1,}
// GM信息类型
public enum MailKind{type_null=0x0,t_sys=0x1,t_award=0x2,t_LeaveMsg=0x3,}
public enum MailActionKind{type_null = 0,t_reply=0x1,t_receive=0x2,t_back=0x3,}
// 操作系统类型
public enum PlatformKind{ios=0x1,andriod=0x2,}
}
