using UnityEngine;

namespace AiOrders
{
    // 地图事件: 检查条件(check)满足时执行(dosome)
    public class MapEventCheck
    {
        public MapEventManager MyMag;
        public int id;
        public int inListId;
        public bool del;

        public void A(string check)
        {
            throw new System.NotImplementedException();
        }

        public void a(string dosome)
        {
            throw new System.NotImplementedException();
        }

        public void A()
        {
            throw new System.NotImplementedException();
        }

        public bool a()
        {
            throw new System.NotImplementedException();
        }

        public void B()
        {
            throw new System.NotImplementedException();
        }

        public void b()
        {
            throw new System.NotImplementedException();
        }

        public void A(lgRoleAIMag unit)
        {
            throw new System.NotImplementedException();
        }

        public void A(lgRoleAIMag unit, Vector3 pos)
        {
            throw new System.NotImplementedException();
        }
    }
}
