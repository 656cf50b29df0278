/*
 * Holds the client's release settings in a singleton created on first access to Ins: a
 * develop-mode flag, an is_momo flag, the current server role and a platform descriptor whose id
 * starts empty. The SDK channel query always returns cs_normal.
 */
using App.ServerConfig;

namespace App.Babies
{
    /// 客户端发布配置: 渠道/平台/开发模式
    public class GameConfig
    {
        public class PlatformDescrib
        {
            public string id = string.Empty;
        }

        public class Platform
        {
            public PlatformDescrib describ = new PlatformDescrib();
        }

        static GameConfig ins;
        public static GameConfig Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new GameConfig();
                }
                return ins;
            }
        }

        // 没有渠道SDK: 开发模式, 用游戏自己的登录界面
        public bool is_develop = true;
        public bool is_momo = false;
        public ServerRole cur_users = ServerRole.ut_app;
        public Platform curPlatform = new Platform();
        // 没有接入渠道SDK
        public SdkChannel A()
        {
            return SdkChannel.cs_normal;
        }
    }
}
