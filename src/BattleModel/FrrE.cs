namespace BattleModel{public enum RegionKind {China=0x0,  }
}
