-- Config database of the game (read by PlayerManager.initAllConfig); the game server stand-in builds dota_config_<ver>.db from it.
-- Loaders read columns by index: keep the column order. Types: INTEGER for GetInt32/GetBoolean, REAL for GetFloat, TEXT for GetString.

CREATE TABLE "mixed_config" (id INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', config TEXT NOT NULL DEFAULT '');
INSERT INTO "mixed_config" VALUES
(1,'试炼','{"trialSB":[{"areaId":1,"areaName":"试炼之地","icon":"UI_JM_Exam","allTimes":3,"rewardId":3,"raceLimit":"0","slname_icon":"UI_JM_Exam","list_open":"0,1,2,3,4,5,6","describes":[{"describe":"守护世界树"},{"describe":"消灭所有敌人"},{"describe":"每日3次"},{"describe":"奖励丰厚"},{"describe":"20级开放"}],"mapList":[{"name":"试炼一","difficulty":1,"staNeed":6,"mapID":10006,"describe":"试炼关卡","minLv":20,"icon":"UI_JM_Exam"}]}]}'),
(2,'临时英雄栏','{"qttLimit":[{"level":1,"qtt":1},{"level":10,"qtt":2},{"level":20,"qtt":3},{"level":30,"qtt":4}]}'),
(3,'角斗场胜利奖励','{"rwd":[{"icon":"UI_Icon_Items,UI_Icon_Items_Box","rwdId":1,"name":"胜利奖励"}]}'),
(4,'角斗场排行奖励','{"rwdList":[{"area":1,"rwd":[{"icon":"UI_Icon_Items,UI_Icon_Items_Box","rwdId":2,"name":"排行奖励"}]}]}'),
(5,'角斗场连胜奖励','{"rwdList":[{"area":1,"rwd":[{"icon":"UI_Icon_Items,UI_Icon_Items_Box","rwdId":3,"name":"连胜奖励","comboTimes":3}]}]}'),
(6,'版本','{"version":"0.12"}'),
(7,'商店','{"diamondToSta":{"amount":120,"price":{"base":50,"delta":50,"increaseLimit":5}},"diamondToCoin":{"price":{"base":10,"delta":10,"increaseLimit":5},"amount":{"base":10000,"delta":1000}},"friendMax":{"general":{"init":20},"buy":{"max":50,"price":{"base":50,"delta":10}}},"packageMax":{"general":{"init":50,"giveaway":0},"buy":[{"page":1,"price":50},{"page":2,"price":100}]},"heroMax":{"general":{"init":20,"incBeginLv":10,"incEndLv":60,"delta":1},"buy":{"max":50,"price":{"base":50,"delta":10}}},"revivePrice":{"base":20,"delta":20,"increaseLimit":5,"maxTime":3},"refreshDaily":{"base":20,"delta":10},"refreshEpic":{"base":50,"delta":50,"increaseLimit":5},"battlefieldSuperAtk":{"base":10,"delta":10},"sp":{"general":{"recover_max":10,"recover_cd":600},"buy":{"recover_num":10,"price":{"base":20,"delta":10,"increaseLimit":5}}},"arenaRefresh":{"base":20,"delta":10,"increaseLimit":5}}'),
(8,'战魂','{"soul":[{"star":1,"activate":10,"upgrade":20},{"star":2,"activate":20,"upgrade":40},{"star":3,"activate":30,"upgrade":60},{"star":4,"activate":40,"upgrade":80},{"star":5,"activate":50,"upgrade":100}],"growth":[{"star":1,"per":1.0},{"star":2,"per":1.1},{"star":3,"per":1.2},{"star":4,"per":1.3},{"star":5,"per":1.4}]}'),
(9,'扫荡','{"hangingOver":{"normal":{"freeTimes":10},"yk":{"freeTimes":30},"price":{"base":10,"delta":10,"increaseLimit":5}}}'),
(10,'商城分类','{"categoryList":[{"id":1,"Name":"小商城","flashneed_id":0,"minLv":1},{"id":2,"Name":"神秘商店","flashneed_id":0,"minLv":1},{"id":3,"Name":"征服商店","flashneed_id":0,"minLv":1},{"id":4,"Name":"荣誉商店","flashneed_id":0,"minLv":1},{"id":5,"Name":"公会商店","flashneed_id":0,"minLv":1},{"id":6,"Name":"远征商店","flashneed_id":0,"minLv":1}]}'),
(11,'出战栏位','{"qttLimit":[{"level":1,"qtt":2},{"level":5,"qtt":3},{"level":10,"qtt":4}],"xiaohuoban":[{"pos":1,"minLv":15},{"pos":2,"minLv":25},{"pos":3,"minLv":35}]}'),
(12,'新手战斗','{"mapId":10000,"level":55,"quality":5,"enemy":[{"id":9001,"level":50},{"id":9010,"level":55}]}'),
(13,'地图点','{"points":[{"id":1,"po":"0,0,10,0"},{"id":2,"po":"5,0,12,0"},{"id":3,"po":"-5,0,12,0"},{"id":901,"po":"0,0,0,0"},{"id":902,"po":"0,0,20,180"}]}'),
(14,'每周召唤','{"weekly":{"title":"每周召唤","descr":"每周限定英雄","icon":"UI_Icon_Headpic,UI_Icon_Headpic_5014","price":{"base":300,"delta":0,"increaseLimit":0},"summonCfg":[{"week":0,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":1,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":2,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":3,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":4,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":5,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"},{"week":6,"minLv":10,"specificDrop":"UI_Icon_Headpic,UI_Icon_Headpic_5014","randomDrop":"5011,5021,5031"}]}}'),
(15,'军团','{}'),
(19,'公会','{"maxMember":30,"create_need":500,"boss_default_times":2,"boss_can_refresh_times":1,"join_lvl":15,"create_lvl":20,"declaration_count":30,"boss_refresh_price":100,"zh_count_max":2,"leave_can_join_time":24,"leave_can_join_last_union_time":48}'),
(22,'远征宝箱','{"list":[{"id":1,"icon":1},{"id":2,"icon":1},{"id":3,"icon":2},{"id":4,"icon":2},{"id":5,"icon":3},{"id":6,"icon":3}]}');

CREATE TABLE "role" (ID INTEGER NOT NULL DEFAULT 0, Name TEXT NOT NULL DEFAULT '', str_normalAttack TEXT NOT NULL DEFAULT '', str_magicattack TEXT NOT NULL DEFAULT '', str_phyDefense TEXT NOT NULL DEFAULT '', str_magicDefense TEXT NOT NULL DEFAULT '', str_life TEXT NOT NULL DEFAULT '', s_lifeRec TEXT NOT NULL DEFAULT '', unused8 TEXT NOT NULL DEFAULT '', fStrength REAL NOT NULL DEFAULT 0, strengthAdd REAL NOT NULL DEFAULT 0, fAgile REAL NOT NULL DEFAULT 0, agileAdd REAL NOT NULL DEFAULT 0, fWit REAL NOT NULL DEFAULT 0, witAdd REAL NOT NULL DEFAULT 0, fStamina REAL NOT NULL DEFAULT 0, staminaAdd REAL NOT NULL DEFAULT 0, s_att_speed TEXT NOT NULL DEFAULT '', s_move_speed TEXT NOT NULL DEFAULT '', s_att_range TEXT NOT NULL DEFAULT '', guardRange REAL NOT NULL DEFAULT 0, seeRange REAL NOT NULL DEFAULT 0, s_critProb TEXT NOT NULL DEFAULT '', s_critValue TEXT NOT NULL DEFAULT '', s_dodgeProb TEXT NOT NULL DEFAULT '', s_phyDefense_strike TEXT NOT NULL DEFAULT '', s_magicDefense_strike TEXT NOT NULL DEFAULT '', shield REAL NOT NULL DEFAULT 0, s_CDReduce TEXT NOT NULL DEFAULT '', quality INTEGER NOT NULL DEFAULT 0, exp REAL NOT NULL DEFAULT 0, attack_type INTEGER NOT NULL DEFAULT 0, rat INTEGER NOT NULL DEFAULT 0, hero_type INTEGER NOT NULL DEFAULT 0, fbxName TEXT NOT NULL DEFAULT '', real_id INTEGER NOT NULL DEFAULT 0, icon TEXT NOT NULL DEFAULT '', ai_level INTEGER NOT NULL DEFAULT 0, role_type INTEGER NOT NULL DEFAULT 0, realDefense REAL NOT NULL DEFAULT 0, upgrageCfg TEXT NOT NULL DEFAULT '', hero_career INTEGER NOT NULL DEFAULT 0, music_cfg TEXT NOT NULL DEFAULT '', health_recvpre TEXT NOT NULL DEFAULT '', star INTEGER NOT NULL DEFAULT 0, race INTEGER NOT NULL DEFAULT 0, MagicShield REAL NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', s_hujiao TEXT NOT NULL DEFAULT '', BGdescribe TEXT NOT NULL DEFAULT '', damage_reduction REAL NOT NULL DEFAULT 0, s_teancity TEXT NOT NULL DEFAULT '');
INSERT INTO "role" VALUES
(1,'战士','60,6','48,5','24,2','24,2','600,60','2','',10,1,10,1,10,1,10,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,1,1,'Hero0_M_t4',1,'UI_Icon_Headpic,UI_Icon_Headpic_Hero0_M',1,1,0,'',1,'','0',1,1,0,'玩家职业:战士','','',0,'0'),
(11,'战士','75,8','60,6','30,3','30,3','750,75','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,1,1,1,'Hero0_M_t4',1,'UI_Icon_Headpic,UI_Icon_Headpic_Hero0_M',1,1,0,'',1,'','0',1,1,0,'玩家职业:战士','','',0,'0'),
(21,'战士','90,9','72,8','36,4','36,4','900,90','2','',15,1,15,1,15,1,15,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,1,1,1,'Hero0_M_t4',1,'UI_Icon_Headpic,UI_Icon_Headpic_Hero0_M',1,1,0,'',1,'','0',1,1,0,'玩家职业:战士','','',0,'0'),
(31,'战士','105,10','84,9','42,4','42,4','1050,105','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,1,1,1,'Hero0_M_t4',1,'UI_Icon_Headpic,UI_Icon_Headpic_Hero0_M',1,1,0,'',1,'','0',1,1,0,'玩家职业:战士','','',0,'0'),
(2,'法师','60,6','48,5','24,2','24,2','600,60','2','',10,1,10,1,10,1,10,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,2,2,3,'Hero1_M_t4',2,'UI_Icon_Headpic,UI_Icon_Headpic_Hero1_M',1,1,0,'',2,'','0',1,1,0,'玩家职业:法师','','',0,'0'),
(12,'法师','75,8','60,6','30,3','30,3','750,75','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,2,2,3,'Hero1_M_t4',2,'UI_Icon_Headpic,UI_Icon_Headpic_Hero1_M',1,1,0,'',2,'','0',1,1,0,'玩家职业:法师','','',0,'0'),
(22,'法师','90,9','72,8','36,4','36,4','900,90','2','',15,1,15,1,15,1,15,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,2,2,3,'Hero1_M_t4',2,'UI_Icon_Headpic,UI_Icon_Headpic_Hero1_M',1,1,0,'',2,'','0',1,1,0,'玩家职业:法师','','',0,'0'),
(32,'法师','105,10','84,9','42,4','42,4','1050,105','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,2,2,3,'Hero1_M_t4',2,'UI_Icon_Headpic,UI_Icon_Headpic_Hero1_M',1,1,0,'',2,'','0',1,1,0,'玩家职业:法师','','',0,'0'),
(3,'射手','60,6','48,5','24,2','24,2','600,60','2','',10,1,10,1,10,1,10,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,2,2,'Hero2_F_t4',3,'UI_Icon_Headpic,UI_Icon_Headpic_Hero2_F',1,1,0,'',3,'','0',1,1,0,'玩家职业:射手','','',0,'0'),
(13,'射手','75,8','60,6','30,3','30,3','750,75','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,1,2,2,'Hero2_F_t4',3,'UI_Icon_Headpic,UI_Icon_Headpic_Hero2_F',1,1,0,'',3,'','0',1,1,0,'玩家职业:射手','','',0,'0'),
(23,'射手','90,9','72,8','36,4','36,4','900,90','2','',15,1,15,1,15,1,15,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,1,2,2,'Hero2_F_t4',3,'UI_Icon_Headpic,UI_Icon_Headpic_Hero2_F',1,1,0,'',3,'','0',1,1,0,'玩家职业:射手','','',0,'0'),
(33,'射手','105,10','84,9','42,4','42,4','1050,105','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,1,2,2,'Hero2_F_t4',3,'UI_Icon_Headpic,UI_Icon_Headpic_Hero2_F',1,1,0,'',3,'','0',1,1,0,'玩家职业:射手','','',0,'0'),
(5011,'森林游侠','50,5','40,4','20,2','20,2','500,50','2','',10,1,10,1,10,1,10,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,2,2,'Baby501',501,'UI_Icon_Headpic,UI_Icon_Headpic_5011',1,3,0,'',3,'','0',1,3,0,'英雄:森林游侠','','',0,'0'),
(5012,'森林游侠','62,6','50,5','25,2','25,2','625,62','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,1,2,2,'Baby501',501,'UI_Icon_Headpic,UI_Icon_Headpic_5012',1,3,0,'',3,'','0',1,3,0,'英雄:森林游侠','','',0,'0'),
(5013,'森林游侠','75,8','60,6','30,3','30,3','750,75','2','',15,1,15,1,15,1,15,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,1,2,2,'Baby501',501,'UI_Icon_Headpic,UI_Icon_Headpic_5013',1,3,0,'',3,'','0',1,3,0,'英雄:森林游侠','','',0,'0'),
(5014,'森林游侠','88,9','70,7','35,4','35,4','875,88','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,1,2,2,'Baby501',501,'UI_Icon_Headpic,UI_Icon_Headpic_5014',1,3,0,'',3,'','0',1,3,0,'英雄:森林游侠','','',0,'0'),
(5021,'兽人战士','50,5','40,4','20,2','20,2','500,50','2','',10,1,10,1,10,1,10,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,1,1,'Baby502',502,'UI_Icon_Headpic,UI_Icon_Headpic_5021',1,3,0,'',1,'','0',1,2,0,'英雄:兽人战士','','',0,'0'),
(5022,'兽人战士','62,6','50,5','25,2','25,2','625,62','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,1,1,1,'Baby502',502,'UI_Icon_Headpic,UI_Icon_Headpic_5022',1,3,0,'',1,'','0',1,2,0,'英雄:兽人战士','','',0,'0'),
(5023,'兽人战士','75,8','60,6','30,3','30,3','750,75','2','',15,1,15,1,15,1,15,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,1,1,1,'Baby502',502,'UI_Icon_Headpic,UI_Icon_Headpic_5023',1,3,0,'',1,'','0',1,2,0,'英雄:兽人战士','','',0,'0'),
(5024,'兽人战士','88,9','70,7','35,4','35,4','875,88','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,1,1,1,'Baby502',502,'UI_Icon_Headpic,UI_Icon_Headpic_5024',1,3,0,'',1,'','0',1,2,0,'英雄:兽人战士','','',0,'0'),
(5031,'亡灵法师','50,5','40,4','20,2','20,2','500,50','2','',10,1,10,1,10,1,10,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,2,2,3,'Baby503',503,'UI_Icon_Headpic,UI_Icon_Headpic_5031',1,3,0,'',2,'','0',1,4,0,'英雄:亡灵法师','','',0,'0'),
(5032,'亡灵法师','62,6','50,5','25,2','25,2','625,62','2','',12.5,1,12.5,1,12.5,1,12.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',2,20,2,2,3,'Baby503',503,'UI_Icon_Headpic,UI_Icon_Headpic_5032',1,3,0,'',2,'','0',1,4,0,'英雄:亡灵法师','','',0,'0'),
(5033,'亡灵法师','75,8','60,6','30,3','30,3','750,75','2','',15,1,15,1,15,1,15,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',3,20,2,2,3,'Baby503',503,'UI_Icon_Headpic,UI_Icon_Headpic_5033',1,3,0,'',2,'','0',1,4,0,'英雄:亡灵法师','','',0,'0'),
(5034,'亡灵法师','88,9','70,7','35,4','35,4','875,88','2','',17.5,1,17.5,1,17.5,1,17.5,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',4,20,2,2,3,'Baby503',503,'UI_Icon_Headpic,UI_Icon_Headpic_5034',1,3,0,'',2,'','0',1,4,0,'英雄:亡灵法师','','',0,'0'),
(9001,'森林狼','30,3','24,2','12,1','12,1','300,30','2','',10,1,10,1,10,1,10,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,1,1,'Monster9001',9001,'UI_Icon_Headpic,UI_Icon_Headpic_9001',1,4,0,'',1,'','0',1,2,0,'怪物:森林狼','','',0,'0'),
(9002,'骷髅弓手','30,3','24,2','12,1','12,1','300,30','2','',10,1,10,1,10,1,10,1,'1','5','8',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,2,2,1,'Monster9002',9002,'UI_Icon_Headpic,UI_Icon_Headpic_9002',1,4,0,'',1,'','0',1,2,0,'怪物:骷髅弓手','','',0,'0'),
(9003,'兽人精英','30,3','24,2','32,3','32,3','800,80','2','',10,1,10,1,10,1,10,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,1,1,'Monster9003',9003,'UI_Icon_Headpic,UI_Icon_Headpic_9003',2,5,0,'',1,'','0',1,2,0,'怪物:兽人精英','','',0,'0'),
(9010,'巨魔首领','30,3','24,2','120,12','120,12','3000,300','2','',10,1,10,1,10,1,10,1,'1','5','2',10,15,'0.05','1.5','0.02','0','0',0,'0',1,20,1,1,1,'Monster9010',9010,'UI_Icon_Headpic,UI_Icon_Headpic_9010',2,2,0,'',1,'','0',1,2,0,'怪物:巨魔首领','','',0,'0');

CREATE TABLE "role_quality_up" (id INTEGER NOT NULL DEFAULT 0, cur_quality INTEGER NOT NULL DEFAULT 0, qua_lvl INTEGER NOT NULL DEFAULT 0, up_to_id INTEGER NOT NULL DEFAULT 0, lvl_need INTEGER NOT NULL DEFAULT 0, prop_per INTEGER NOT NULL DEFAULT 0, coin_need INTEGER NOT NULL DEFAULT 0);
INSERT INTO "role_quality_up" VALUES
(1,1,0,2,5,10,1000),
(2,1,1,3,10,20,2000),
(3,1,2,4,15,30,3000),
(4,2,0,5,20,10,4000),
(5,2,1,6,25,20,5000),
(6,2,2,7,30,30,6000),
(7,3,0,8,35,10,7000),
(8,3,1,9,40,20,8000),
(9,3,2,10,45,30,9000),
(10,4,0,11,50,10,10000),
(11,4,1,12,55,20,11000),
(12,4,2,0,60,30,12000);

CREATE TABLE "nromal_role_quality_up_rule" (id INTEGER NOT NULL DEFAULT 0, cur_quality INTEGER NOT NULL DEFAULT 0, qua_lvl INTEGER NOT NULL DEFAULT 0, up_to_id INTEGER NOT NULL DEFAULT 0, lvl_need INTEGER NOT NULL DEFAULT 0, prop_per INTEGER NOT NULL DEFAULT 0, coin_need INTEGER NOT NULL DEFAULT 0);
INSERT INTO "nromal_role_quality_up_rule" VALUES
(101,1,0,102,5,10,1000),
(102,1,1,103,10,20,2000),
(103,1,2,104,15,30,3000),
(104,2,0,105,20,10,4000),
(105,2,1,106,25,20,5000),
(106,2,2,107,30,30,6000),
(107,3,0,108,35,10,7000),
(108,3,1,109,40,20,8000),
(109,3,2,110,45,30,9000),
(110,4,0,111,50,10,10000),
(111,4,1,112,55,20,11000),
(112,4,2,0,60,30,12000);

CREATE TABLE "ai_lvl_config" (lvl INTEGER NOT NULL DEFAULT 0, thinkTime REAL NOT NULL DEFAULT 0);
INSERT INTO "ai_lvl_config" VALUES
(1,1),
(2,0.7),
(3,0.5);

CREATE TABLE "visualEffect" (ID INTEGER NOT NULL DEFAULT 0, strName TEXT NOT NULL DEFAULT '', artType INTEGER NOT NULL DEFAULT 0, strParamFloat TEXT NOT NULL DEFAULT '', strParamString TEXT NOT NULL DEFAULT '');

CREATE TABLE "area_buff" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', art_effect TEXT NOT NULL DEFAULT '', area_type INTEGER NOT NULL DEFAULT 0, param TEXT NOT NULL DEFAULT '', sustain_time TEXT NOT NULL DEFAULT '', dotTime REAL NOT NULL DEFAULT 0, str_effect_id TEXT NOT NULL DEFAULT '', music_born TEXT NOT NULL DEFAULT '');

CREATE TABLE "area" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', describe TEXT NOT NULL DEFAULT '', type INTEGER NOT NULL DEFAULT 0, areaNo INTEGER NOT NULL DEFAULT 0, need_lvl INTEGER NOT NULL DEFAULT 0);
INSERT INTO "area" VALUES
(1,'幽暗森林','森林里潜伏着野兽',1,1,1),
(2,'荒芜平原','兽人在平原上游荡',1,2,8),
(3,'亡灵墓地','亡灵从墓地中苏醒',1,3,15);

CREATE TABLE "map" (ID INTEGER NOT NULL DEFAULT 0, Name TEXT NOT NULL DEFAULT '', describe TEXT NOT NULL DEFAULT '', stamina INTEGER NOT NULL DEFAULT 0, areaID INTEGER NOT NULL DEFAULT 0, levelType INTEGER NOT NULL DEFAULT 0, mapType INTEGER NOT NULL DEFAULT 0, exp INTEGER NOT NULL DEFAULT 0, lvl_need INTEGER NOT NULL DEFAULT 0, dayTimes INTEGER NOT NULL DEFAULT 0, sceneName TEXT NOT NULL DEFAULT '', meAction INTEGER NOT NULL DEFAULT 0, friendAction INTEGER NOT NULL DEFAULT 0, areaPos INTEGER NOT NULL DEFAULT 0, KillThisId INTEGER NOT NULL DEFAULT 0, KillThisNum INTEGER NOT NULL DEFAULT 0, monsterInfo TEXT NOT NULL DEFAULT '', time INTEGER NOT NULL DEFAULT 0, star_time INTEGER NOT NULL DEFAULT 0, reward TEXT NOT NULL DEFAULT '', small_pic TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', str_music TEXT NOT NULL DEFAULT '', str_sub_id TEXT NOT NULL DEFAULT '', icon_before TEXT NOT NULL DEFAULT '', icon_bg TEXT NOT NULL DEFAULT '', diaoluoshuoming TEXT NOT NULL DEFAULT '', MapIntensity REAL NOT NULL DEFAULT 0, shengchengshengfu INTEGER NOT NULL DEFAULT 0);
INSERT INTO "map" VALUES
(101,'1-1','第1章第1关',6,1,1,1,60,1,0,'Scene_Forest',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0},{"TriggerEvent":8,"EveList":[1]}],"EveInfoList":[{"id":1,"check":"1,0","dosome":"20","del":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":1,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_101','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','矿石、卷轴',1,0),
(102,'1-2','第1章第2关',6,1,1,1,60,3,0,'Scene_Forest',2,3,2,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9001,"Level":3,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_102','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','矿石、卷轴',1,0),
(103,'1-3','第1章第3关',6,1,3,1,60,5,0,'Scene_Forest',2,3,3,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":5,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9010,"Level":6,"Intensity":1.0,"MonsterType":2,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_103','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','矿石、卷轴',1,0),
(111,'精英1-1','第1章第1关',12,1,4,2,60,1,3,'Scene_Forest',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":1,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9003,"Level":2,"Intensity":1.0,"MonsterType":5,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_111','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','矿石、卷轴',1.5,0),
(201,'2-1','第2章第1关',6,2,1,1,120,8,0,'Scene_Plain',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":8,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_2','UI_JM_Dungeon,UI_JM_Dungeon_201','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG2','矿石、卷轴',1,0),
(202,'2-2','第2章第2关',6,2,1,1,120,10,0,'Scene_Plain',2,3,2,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9001,"Level":10,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_2','UI_JM_Dungeon,UI_JM_Dungeon_202','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG2','矿石、卷轴',1,0),
(203,'2-3','第2章第3关',6,2,3,1,120,12,0,'Scene_Plain',2,3,3,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":12,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9010,"Level":13,"Intensity":1.0,"MonsterType":2,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_2','UI_JM_Dungeon,UI_JM_Dungeon_203','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG2','矿石、卷轴',1,0),
(211,'精英2-1','第2章第1关',12,2,4,2,120,8,3,'Scene_Plain',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":8,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9003,"Level":9,"Intensity":1.0,"MonsterType":5,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_2','UI_JM_Dungeon,UI_JM_Dungeon_211','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG2','矿石、卷轴',1.5,0),
(301,'3-1','第3章第1关',6,3,1,1,180,15,0,'Scene_Grave',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":15,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_3','UI_JM_Dungeon,UI_JM_Dungeon_301','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG3','矿石、卷轴',1,0),
(302,'3-2','第3章第2关',6,3,1,1,180,17,0,'Scene_Grave',2,3,2,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9001,"Level":17,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_3','UI_JM_Dungeon,UI_JM_Dungeon_302','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG3','矿石、卷轴',1,0),
(303,'3-3','第3章第3关',6,3,3,1,180,19,0,'Scene_Grave',2,3,3,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":19,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9010,"Level":20,"Intensity":1.0,"MonsterType":2,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_3','UI_JM_Dungeon,UI_JM_Dungeon_303','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG3','矿石、卷轴',1,0),
(311,'精英3-1','第3章第1关',12,3,4,2,180,15,3,'Scene_Grave',2,3,1,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9002,"Level":15,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9003,"Level":16,"Intensity":1.0,"MonsterType":5,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'5000,5005','UI_JM_Map,UI_JM_Map_3','UI_JM_Dungeon,UI_JM_Dungeon_311','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG3','矿石、卷轴',1.5,0),
(10000,'新手战斗','新手战斗',0,0,0,0,0,1,0,'Scene_Forest',2,3,0,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9001,"Level":50,"Intensity":1.0,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"},{"MonsterId":9010,"Level":55,"Intensity":1.0,"MonsterType":2,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10000','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10001,'竞技场','竞技场',0,0,0,0,0,1,0,'Scene_Arena',2,3,0,0,0,'0',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10001','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10002,'角斗场','角斗场',0,0,0,0,0,1,0,'Scene_Arena',2,3,0,0,0,'0',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10002','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10003,'切磋','切磋',0,0,0,0,0,1,0,'Scene_Arena',2,3,0,0,0,'0',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10003','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10004,'公会副本','公会副本',0,0,0,0,0,1,0,'Scene_Grave',2,3,0,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9010,"Level":30,"Intensity":1.0,"MonsterType":2,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10004','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10005,'远征','远征',0,0,0,0,0,1,0,'Scene_Plain',2,3,0,0,0,'0',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10005','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0),
(10006,'试炼','试炼',0,0,0,0,0,1,0,'Scene_Forest',2,3,0,0,0,'{"TriggerEventList":[{"TriggerEvent":2,"StationaryTime":1.0,"WaveList":["1","1","1","1","2","1","1","1","1","2"],"StartTime":0}],"MonsterWaveInfoList":[{"WaveId":1,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9001,"Level":20,"Intensity":0.4,"MonsterType":4,"Amount":3,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"-2","CreatePos":"1"}]},{"WaveId":2,"CampId":1,"CampState":2,"TipId":0,"AttackId":0,"InBSId":0,"MonsterList":[{"MonsterId":9003,"Level":20,"Intensity":0.5,"MonsterType":5,"Amount":1,"Interval":0.5,"IsCaption":0,"AStr":"","SkillId":"-2","CreatePos":"1"}]}],"WaveTaInfoList":[],"CreatePos":["1"]}',180,120,'0','UI_JM_Map,UI_JM_Map_1','UI_JM_Dungeon,UI_JM_Dungeon_10006','BG3','','UI_JM_Dungeon,UI_JM_Dungeon_Lock','UI_JM_Dungeon,UI_JM_Dungeon_BG1','',1,0);

CREATE TABLE "role_skill" (role_id INTEGER NOT NULL DEFAULT 0, skill_id1 INTEGER NOT NULL DEFAULT 0, skill_id2 INTEGER NOT NULL DEFAULT 0, skill_id3 INTEGER NOT NULL DEFAULT 0, skill_id4 INTEGER NOT NULL DEFAULT 0, ai_param1 TEXT NOT NULL DEFAULT '', ai_param2 TEXT NOT NULL DEFAULT '', ai_param3 TEXT NOT NULL DEFAULT '', ai_param4 TEXT NOT NULL DEFAULT '');
INSERT INTO "role_skill" VALUES
(9001,0,0,0,0,'0','0','0','0'),
(9002,0,0,0,0,'0','0','0','0'),
(9003,0,0,0,0,'0','0','0','0'),
(9010,0,0,0,0,'0','0','0','0');

CREATE TABLE "role_exp" (lvl INTEGER NOT NULL DEFAULT 0, exp INTEGER NOT NULL DEFAULT 0);
INSERT INTO "role_exp" VALUES
(1,100),
(2,260),
(3,480),
(4,760),
(5,1100),
(6,1500),
(7,1960),
(8,2480),
(9,3060),
(10,3700),
(11,4400),
(12,5160),
(13,5980),
(14,6860),
(15,7800),
(16,8800),
(17,9860),
(18,10980),
(19,12160),
(20,13400),
(21,14700),
(22,16060),
(23,17480),
(24,18960),
(25,20500),
(26,22100),
(27,23760),
(28,25480),
(29,27260),
(30,29100),
(31,31000),
(32,32960),
(33,34980),
(34,37060),
(35,39200),
(36,41400),
(37,43660),
(38,45980),
(39,48360),
(40,50800),
(41,53300),
(42,55860),
(43,58480),
(44,61160),
(45,63900),
(46,66700),
(47,69560),
(48,72480),
(49,75460),
(50,78500),
(51,81600),
(52,84760),
(53,87980),
(54,91260),
(55,94600),
(56,98000),
(57,101460),
(58,104980),
(59,108560),
(60,112200);

CREATE TABLE "item" (Id INTEGER NOT NULL DEFAULT 0, icon TEXT NOT NULL DEFAULT '', name TEXT NOT NULL DEFAULT '', quality INTEGER NOT NULL DEFAULT 0, using_type INTEGER NOT NULL DEFAULT 0, using_param REAL NOT NULL DEFAULT 0, condition_type INTEGER NOT NULL DEFAULT 0, limit_param REAL NOT NULL DEFAULT 0, is_visible INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', price INTEGER NOT NULL DEFAULT 0, layer_count INTEGER NOT NULL DEFAULT 0, reward_id INTEGER NOT NULL DEFAULT 0, is_can_use INTEGER NOT NULL DEFAULT 0, unused14 INTEGER NOT NULL DEFAULT 0, can_sale INTEGER NOT NULL DEFAULT 0);
INSERT INTO "item" VALUES
(1040,'UI_Icon_Items,UI_Icon_Items_1040','小经验卡',1,5,100,0,0,1,'使用后主角获得100经验',100,99,0,1,0,1),
(1041,'UI_Icon_Items,UI_Icon_Items_1041','中经验卡',2,5,500,0,0,1,'使用后主角获得500经验',200,99,0,1,0,1),
(1050,'UI_Icon_Items,UI_Icon_Items_1050','英雄经验药',1,6,100,0,0,1,'英雄获得100经验',100,99,0,1,0,1),
(1060,'UI_Icon_Items,UI_Icon_Items_1060','金币袋',1,3,1000,0,0,1,'使用后获得1000金币',100,99,0,1,0,1),
(1061,'UI_Icon_Items,UI_Icon_Items_1061','钻石袋',2,2,10,0,0,1,'使用后获得10钻石',200,99,0,1,0,1),
(1062,'UI_Icon_Items,UI_Icon_Items_1062','体力药水',2,4,20,0,0,1,'使用后恢复20体力',200,99,0,1,0,1),
(1070,'UI_Icon_Items,UI_Icon_Items_1070','新手礼包',3,1,0,0,0,1,'打开获得丰厚奖励',300,99,1,1,0,1),
(1092,'UI_Icon_Items,UI_Icon_Items_1092','小喇叭',1,17,1,0,0,1,'在世界频道发送喇叭消息',100,99,0,1,0,1);

CREATE TABLE "item_resources" (id INTEGER NOT NULL DEFAULT 0, icon TEXT NOT NULL DEFAULT '', name TEXT NOT NULL DEFAULT '', price INTEGER NOT NULL DEFAULT 0, quality INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0, "limit" INTEGER NOT NULL DEFAULT 0, number INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', is_visible INTEGER NOT NULL DEFAULT 0, rune_type INTEGER NOT NULL DEFAULT 0, layer_count INTEGER NOT NULL DEFAULT 0, is_can_use INTEGER NOT NULL DEFAULT 0, str_map TEXT NOT NULL DEFAULT '', can_sale INTEGER NOT NULL DEFAULT 0);
INSERT INTO "item_resources" VALUES
(1,'UI_Icon_Currency,UI_Icon_Currency_1','金币',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(2,'UI_Icon_Currency,UI_Icon_Currency_2','荣誉',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(3,'UI_Icon_Currency,UI_Icon_Currency_3','征服',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(4,'UI_Icon_Currency,UI_Icon_Currency_4','钻石',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(5,'UI_Icon_Currency,UI_Icon_Currency_5','体力',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(6,'UI_Icon_Currency,UI_Icon_Currency_6','战魂',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(7,'UI_Icon_Currency,UI_Icon_Currency_7','技能点',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(8,'UI_Icon_Currency,UI_Icon_Currency_8','公会币',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(9,'UI_Icon_Currency,UI_Icon_Currency_9','远征币',0,1,0,0,0,'',1,0,999999999,0,'0',0),
(5000,'UI_Icon_Ore,UI_Icon_Ore_1','白色原石',100,1,1,0,0,'升阶材料',1,0,999,2,'101,201',1),
(5001,'UI_Icon_Ore,UI_Icon_Ore_2','柠檬色原石',200,2,1,0,0,'升阶材料',1,0,999,2,'101,201',1),
(5002,'UI_Icon_Ore,UI_Icon_Ore_3','艾绿色原石',300,3,1,0,0,'升阶材料',1,0,999,2,'101,201',1),
(5003,'UI_Icon_Ore,UI_Icon_Ore_4','青蓝色原石',400,4,1,0,0,'升阶材料',1,0,999,2,'101,201',1),
(5004,'UI_Icon_Ore,UI_Icon_Ore_5','天蓝色原石',500,5,1,0,0,'升阶材料',1,0,999,2,'101,201',1),
(5005,'UI_Icon_Scroll,UI_Icon_Scroll_1','淡黄卷轴',100,1,3,0,0,'技能材料',1,0,999,2,'102',1),
(5006,'UI_Icon_Scroll,UI_Icon_Scroll_2','白绿卷轴',200,2,3,0,0,'技能材料',1,0,999,2,'102',1),
(5007,'UI_Icon_Scroll,UI_Icon_Scroll_3','橙色卷轴',300,3,3,0,0,'技能材料',1,0,999,2,'102',1),
(5008,'UI_Icon_Scroll,UI_Icon_Scroll_4','火山色卷轴',400,4,3,0,0,'技能材料',1,0,999,2,'102',1),
(5009,'UI_Icon_Scroll,UI_Icon_Scroll_5','品红卷轴',500,5,3,0,0,'技能材料',1,0,999,2,'102',1),
(5010,'UI_Icon_Rune,UI_Icon_Rune_5010','力量符文',200,1,2,0,0,'境界材料',1,1,999,2,'0',1),
(5011,'UI_Icon_Rune,UI_Icon_Rune_5011','敏捷符文',200,1,2,0,0,'境界材料',1,2,999,2,'0',1),
(5012,'UI_Icon_Rune,UI_Icon_Rune_5012','智力符文',200,1,2,0,0,'境界材料',1,3,999,2,'0',1),
(5013,'UI_Icon_Rune,UI_Icon_Rune_5013','耐力符文',200,1,2,0,0,'境界材料',1,1,999,2,'0',1),
(5014,'UI_Icon_Rune,UI_Icon_Rune_5014','生命符文',200,1,2,0,0,'境界材料',1,2,999,2,'0',1),
(6000,'UI_Icon_Soul,UI_Icon_Soul_6000','万能战魂',0,4,5,0,0,'可代替任意英雄战魂',1,0,9999,2,'0',0),
(6001,'UI_Icon_Soul,UI_Icon_Soul_6001','森林游侠战魂',0,2,5,0,0,'集齐可召唤森林游侠',1,0,9999,2,'0',0),
(6002,'UI_Icon_Soul,UI_Icon_Soul_6002','兽人战士战魂',0,2,5,0,0,'集齐可召唤兽人战士',1,0,9999,2,'0',0),
(6003,'UI_Icon_Soul,UI_Icon_Soul_6003','亡灵法师战魂',0,2,5,0,0,'集齐可召唤亡灵法师',1,0,9999,2,'0',0);

CREATE TABLE "reward_contents" (id INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', reward TEXT NOT NULL DEFAULT '');
INSERT INTO "reward_contents" VALUES
(1,'胜利奖励','{"coin":1000,"repute":10}'),
(2,'排行奖励','{"coin":5000,"diamond":20}'),
(3,'连胜奖励','{"coin":2000,"diamond":10}'),
(4,'任务奖励','{"coin":500,"exp":100}'),
(5,'新手礼包','{"coin":5000,"diamond":50}');

CREATE TABLE "daily_reward" (id INTEGER NOT NULL DEFAULT 0, title TEXT NOT NULL DEFAULT '', description TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', type INTEGER NOT NULL DEFAULT 0, required INTEGER NOT NULL DEFAULT 0, target TEXT NOT NULL DEFAULT '', reward_id INTEGER NOT NULL DEFAULT 0, finish_need INTEGER NOT NULL DEFAULT 0);
INSERT INTO "daily_reward" VALUES
(1,'副本挑战','完成3次副本挑战','UI_Icon_Task,UI_Icon_Task_Dungeon',1,3,'0',4,0),
(2,'竞技场','参加1次竞技场','UI_Icon_Task,UI_Icon_Task_Arena',2,1,'0',4,15);

CREATE TABLE "mainline_reward" (id INTEGER NOT NULL DEFAULT 0, title TEXT NOT NULL DEFAULT '', description TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', type INTEGER NOT NULL DEFAULT 0, required INTEGER NOT NULL DEFAULT 0, target TEXT NOT NULL DEFAULT '', reward_id INTEGER NOT NULL DEFAULT 0);
INSERT INTO "mainline_reward" VALUES
(1,'初出茅庐','通关第一章','UI_Icon_Task,UI_Icon_Task_Main',1,1,'103',4),
(2,'小有所成','主角达到10级','UI_Icon_Task,UI_Icon_Task_Main',2,10,'0',5);

CREATE TABLE "skill_weight" (skill_type TEXT NOT NULL DEFAULT '', skill_qua TEXT NOT NULL DEFAULT '');
INSERT INTO "skill_weight" VALUES
('1,2','1,1.5,2,3,4,5');

CREATE TABLE "skill_level_up_need" (lvl INTEGER NOT NULL DEFAULT 0, coin INTEGER NOT NULL DEFAULT 0);
INSERT INTO "skill_level_up_need" VALUES
(1,100),
(2,200),
(3,300),
(4,400),
(5,500),
(6,600),
(7,700),
(8,800),
(9,900),
(10,1000),
(11,1100),
(12,1200),
(13,1300),
(14,1400),
(15,1500),
(16,1600),
(17,1700),
(18,1800),
(19,1900),
(20,2000),
(21,2100),
(22,2200),
(23,2300),
(24,2400),
(25,2500),
(26,2600),
(27,2700),
(28,2800),
(29,2900),
(30,3000),
(31,3100),
(32,3200),
(33,3300),
(34,3400),
(35,3500),
(36,3600),
(37,3700),
(38,3800),
(39,3900),
(40,4000),
(41,4100),
(42,4200),
(43,4300),
(44,4400),
(45,4500),
(46,4600),
(47,4700),
(48,4800),
(49,4900),
(50,5000),
(51,5100),
(52,5200),
(53,5300),
(54,5400),
(55,5500),
(56,5600),
(57,5700),
(58,5800),
(59,5900),
(60,6000);

CREATE TABLE "skill_quality_up_need" (qua INTEGER NOT NULL DEFAULT 0, str_cfg_1 TEXT NOT NULL DEFAULT '', str_cfg_2 TEXT NOT NULL DEFAULT '', str_cfg_3 TEXT NOT NULL DEFAULT '');
INSERT INTO "skill_quality_up_need" VALUES
(1,'5005,2','1,5000','0'),
(2,'5006,4','1,10000','0'),
(3,'5007,6','1,15000','0'),
(4,'5008,8','1,20000','0'),
(5,'5009,10','1,25000','0');

CREATE TABLE "TavernShop" (shopId INTEGER NOT NULL DEFAULT 0, id INTEGER NOT NULL DEFAULT 0, unused2 TEXT NOT NULL DEFAULT '', soul INTEGER NOT NULL DEFAULT 0, soul_id INTEGER NOT NULL DEFAULT 0, can_use_comSoul INTEGER NOT NULL DEFAULT 0);
INSERT INTO "TavernShop" VALUES
(1,5011,'',10,6001,1),
(2,5021,'',10,6002,1),
(3,5031,'',10,6003,1);

CREATE TABLE "random_skill" (id INTEGER NOT NULL DEFAULT 0);
INSERT INTO "random_skill" VALUES
(101),
(102),
(103),
(104);

CREATE TABLE "hallow" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', quality INTEGER NOT NULL DEFAULT 0, lvl_limit INTEGER NOT NULL DEFAULT 0, lvlup_coin TEXT NOT NULL DEFAULT '', lvlup_item TEXT NOT NULL DEFAULT '', lvl_per REAL NOT NULL DEFAULT 0, proptype TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', is_can_use INTEGER NOT NULL DEFAULT 0, sell_coin TEXT NOT NULL DEFAULT '', quality_need TEXT NOT NULL DEFAULT '', real_id INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '');
INSERT INTO "hallow" VALUES
(3001,'圣剑',1,20,'500','5000,1',0.1,'11,50','UI_Icon_Hallow,UI_Icon_Hallow_1',1,'200','0',1,'圣器部件:圣剑'),
(3002,'圣盾',1,20,'500','5000,1',0.1,'16,50','UI_Icon_Hallow,UI_Icon_Hallow_2',1,'200','0',2,'圣器部件:圣盾'),
(3003,'圣冠',1,20,'500','5000,1',0.1,'1,50','UI_Icon_Hallow,UI_Icon_Hallow_3',1,'200','0',3,'圣器部件:圣冠'),
(3004,'圣戒',1,20,'500','5000,1',0.1,'17,50','UI_Icon_Hallow,UI_Icon_Hallow_4',1,'200','0',4,'圣器部件:圣戒'),
(3011,'精良圣剑',2,40,'1000','5000,2',0.1,'11,100','UI_Icon_Hallow,UI_Icon_Hallow_1',1,'400','0',1,'圣器部件:圣剑'),
(3012,'精良圣盾',2,40,'1000','5000,2',0.1,'16,100','UI_Icon_Hallow,UI_Icon_Hallow_2',1,'400','0',2,'圣器部件:圣盾'),
(3013,'精良圣冠',2,40,'1000','5000,2',0.1,'1,100','UI_Icon_Hallow,UI_Icon_Hallow_3',1,'400','0',3,'圣器部件:圣冠'),
(3014,'精良圣戒',2,40,'1000','5000,2',0.1,'17,100','UI_Icon_Hallow,UI_Icon_Hallow_4',1,'400','0',4,'圣器部件:圣戒');

CREATE TABLE "broadcast" (id INTEGER NOT NULL DEFAULT 0, backup TEXT NOT NULL DEFAULT '', closeLaBa INTEGER NOT NULL DEFAULT 0, lv INTEGER NOT NULL DEFAULT 0, time INTEGER NOT NULL DEFAULT 0, "repeat" INTEGER NOT NULL DEFAULT 0, conditional TEXT NOT NULL DEFAULT '', required INTEGER NOT NULL DEFAULT 0, text0 TEXT NOT NULL DEFAULT '', text1 TEXT NOT NULL DEFAULT '');
INSERT INTO "broadcast" VALUES
(1,'',0,1,10,1,'',0,'fill_1_1_[ffffff],[f0f0f0]刚刚[ffffff]充值了,fill_4_2_[ff0000],钻石[ffffff]，不愧为当世土豪啊！',''),
(2,'',0,1,10,1,'',0,'fill_1_1_[ffffff],[f0a000]刚刚将,fill_2_2_[ffffff],[f0a000]强化到了,fill_4_3_[ff0000],[f0a000]级！','');

CREATE TABLE "recharge" (id INTEGER NOT NULL DEFAULT 0, closeItem INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0, ziyuanshu INTEGER NOT NULL DEFAULT 0, renmingbi INTEGER NOT NULL DEFAULT 0, dazhebaifenbi REAL NOT NULL DEFAULT 0, bgName TEXT NOT NULL DEFAULT '', backUp TEXT NOT NULL DEFAULT '', name TEXT NOT NULL DEFAULT '', goods_no TEXT NOT NULL DEFAULT '', index_in_app INTEGER NOT NULL DEFAULT 0);
INSERT INTO "recharge" VALUES
(1,0,1,60,6,1,'UI_JM_Recharge_1','','60钻石','diamond_60',1),
(2,0,1,300,30,1,'UI_JM_Recharge_2','','300钻石','diamond_300',2),
(3,0,1,980,98,1,'UI_JM_Recharge_3','','980钻石','diamond_980',3),
(4,0,1,300,30,1,'UI_JM_Recharge_Card','yk','月卡','month_card',4);

CREATE TABLE "shop" (id INTEGER NOT NULL DEFAULT 0, need_id INTEGER NOT NULL DEFAULT 0, neet_qtt INTEGER NOT NULL DEFAULT 0, lvl_limit INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0, content_id INTEGER NOT NULL DEFAULT 0, goods_count INTEGER NOT NULL DEFAULT 0, bornTime TEXT NOT NULL DEFAULT '', useTime TEXT NOT NULL DEFAULT '');
INSERT INTO "shop" VALUES
(1,4,20,1,1,1062,1,'',''),
(2,1,5000,1,1,1040,5,'',''),
(3,4,50,10,1,1092,5,'',''),
(4,2,100,15,4,5005,1,'',''),
(5,3,100,15,3,5000,1,'','');

CREATE TABLE "battle_event" (id INTEGER NOT NULL DEFAULT 0, time REAL NOT NULL DEFAULT 0, msg TEXT NOT NULL DEFAULT '');
INSERT INTO "battle_event" VALUES
(1,3,'战斗开始，消灭所有敌人！'),
(2,150,'剩余时间不多了！');

CREATE TABLE "battlefield" (id INTEGER NOT NULL DEFAULT 0, startLv INTEGER NOT NULL DEFAULT 0, endLv INTEGER NOT NULL DEFAULT 0, pk_scene_id INTEGER NOT NULL DEFAULT 0);
INSERT INTO "battlefield" VALUES
(1,1,30,10002),
(2,31,60,10002);

CREATE TABLE "heraldry" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', pos1 INTEGER NOT NULL DEFAULT 0, pos2 INTEGER NOT NULL DEFAULT 0, pos3 INTEGER NOT NULL DEFAULT 0, pos4 INTEGER NOT NULL DEFAULT 0, unused7 INTEGER NOT NULL DEFAULT 0, unused8 INTEGER NOT NULL DEFAULT 0, skill_id INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', texiao TEXT NOT NULL DEFAULT '', txxiao_limian TEXT NOT NULL DEFAULT '', lvl_need INTEGER NOT NULL DEFAULT 0);
INSERT INTO "heraldry" VALUES
(1,'圣骑士套装','UI_Icon_Heraldry,UI_Icon_Heraldry_1',1,2,3,4,0,0,201,'集齐四件圣器激活圣骑士之力','','',10);

CREATE TABLE "heraldry_quality_up" (id INTEGER NOT NULL DEFAULT 0, cur_quality INTEGER NOT NULL DEFAULT 0, qua_lvl INTEGER NOT NULL DEFAULT 0, up_to_id INTEGER NOT NULL DEFAULT 0, lvl_need INTEGER NOT NULL DEFAULT 0, prop_per INTEGER NOT NULL DEFAULT 0, coin_need INTEGER NOT NULL DEFAULT 0, essence_need TEXT NOT NULL DEFAULT '');
INSERT INTO "heraldry_quality_up" VALUES
(1,1,0,2,5,10,1000,'5000,1'),
(2,1,1,3,10,20,2000,'5000,2'),
(3,1,2,4,15,30,3000,'5000,3'),
(4,2,0,5,20,10,4000,'5000,4'),
(5,2,1,6,25,20,5000,'5000,5'),
(6,2,2,0,30,30,6000,'5000,6');

CREATE TABLE "destiny" (ID INTEGER NOT NULL DEFAULT 0, Name TEXT NOT NULL DEFAULT '', describe TEXT NOT NULL DEFAULT '', s_roles TEXT NOT NULL DEFAULT '', prop_id INTEGER NOT NULL DEFAULT 0, prop_value TEXT NOT NULL DEFAULT '');
INSERT INTO "destiny" VALUES
(1,'兽林之盟','森林游侠与兽人战士同时上阵，攻击提升','501:1;502:1',11,'10,5'),
(2,'死亡契约','兽人战士与亡灵法师同时上阵，生命提升','502:1;503:1',1,'100,50');

CREATE TABLE "role_sm_sys" (real_id INTEGER NOT NULL DEFAULT 0, destiny TEXT NOT NULL DEFAULT '');
INSERT INTO "role_sm_sys" VALUES
(501,'1'),
(502,'1,2'),
(503,'2');

CREATE TABLE "vip" (Vip_Level INTEGER NOT NULL DEFAULT 0, Title TEXT NOT NULL DEFAULT '', NeedDiamond INTEGER NOT NULL DEFAULT 0, sta_times INTEGER NOT NULL DEFAULT 0, coin_times INTEGER NOT NULL DEFAULT 0, friend_amount INTEGER NOT NULL DEFAULT 0, refresh_epic INTEGER NOT NULL DEFAULT 0, refresh_JJC INTEGER NOT NULL DEFAULT 0, description TEXT NOT NULL DEFAULT '', saodangcishu INTEGER NOT NULL DEFAULT 0);
INSERT INTO "vip" VALUES
(0,'VIP0',0,2,2,20,1,1,'普通玩家',0),
(1,'VIP1',60,3,3,25,2,2,'每日可购买3次体力',1),
(2,'VIP2',300,4,5,30,3,3,'每日可购买4次体力',2),
(3,'VIP3',1000,6,7,40,4,5,'每日可购买6次体力',3);

CREATE TABLE "vip_price" (NowTime INTEGER NOT NULL DEFAULT 0, sta_price INTEGER NOT NULL DEFAULT 0, coin_price INTEGER NOT NULL DEFAULT 0, coin_amount INTEGER NOT NULL DEFAULT 0, skill_price INTEGER NOT NULL DEFAULT 0, epic_price INTEGER NOT NULL DEFAULT 0, revice_price INTEGER NOT NULL DEFAULT 0);
INSERT INTO "vip_price" VALUES
(1,50,10,10000,20,50,20),
(2,100,20,11000,40,100,40),
(3,150,30,12000,60,150,60),
(4,200,40,13000,80,200,80),
(5,250,50,14000,100,250,100),
(6,300,60,15000,120,300,120),
(7,350,70,16000,140,350,140),
(8,400,80,17000,160,400,160),
(9,450,90,18000,180,450,180),
(10,500,100,19000,200,500,200);

CREATE TABLE "union_icon" (icon_id INTEGER NOT NULL DEFAULT 0, icon TEXT NOT NULL DEFAULT '');
INSERT INTO "union_icon" VALUES
(1,'UI_Icon_Union,UI_Icon_Union_1'),
(2,'UI_Icon_Union,UI_Icon_Union_2'),
(3,'UI_Icon_Union,UI_Icon_Union_3'),
(4,'UI_Icon_Union,UI_Icon_Union_4');

CREATE TABLE "rune" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', fbxname TEXT NOT NULL DEFAULT '', unused3 INTEGER NOT NULL DEFAULT 0, quanzhong INTEGER NOT NULL DEFAULT 0);
INSERT INTO "rune" VALUES
(1,'力量符文','Rune_1',0,40),
(2,'敏捷符文','Rune_2',0,35),
(3,'智力符文','Rune_3',0,25);

CREATE TABLE "Multiplex_Language" ("key" TEXT NOT NULL DEFAULT '', "text" TEXT NOT NULL DEFAULT '');
INSERT INTO "Multiplex_Language" VALUES
('UI_DU_NeedAP',''),
('UI_DU_CombatValue','战斗力:'),
('UI_DU_MapType','限时清怪~,生存!!,干掉BOSS !,Kill头领,活动'),
('UI_DU_MapReward','矿石,卷轴,符文,道具'),
('str_Null','无'),
('str_cishu','次'),
('str_NoOpenTip','功能尚未开放,敬请期待!'),
('str_shengjizhi','升级至Lv.'),
('str_cixiaohao','次，消耗'),
('str_tili','体力'),
('str_xiaohaotili','消耗所有体力'),
('str_Duchongzhi','挑战次数不足'||char(10)||'是否重置?'),
('str_TipYuekagongneng','此功能为月卡功能'||char(10)||'是否前往购买月卡?'),
('str_VipSaodang','此功能为Vip1功能'||char(10)||'是否前往充值?'),
('str_saodang','扫'),
('str_reflash','刷新'),
('str_noSaodang','重置'),
('str_BuyTili','购买体力'),
('str_BuyDiamand','钻石不足,是否前往购买钻石?'),
('str_LimitBuy','今日限购：'),
('str_StaReconver',' 5分钟'),
('str_Common','普 通'),
('str_Elit','精 英'),
('str_Laba','喇叭不足,是否前往购买?'),
('UI_Employ_NoFriend','添加好友可免费支援'),
('UI_Employ_NoUseFriend','全部好友支援完毕'),
('UI_Employ_E','佣兵'),
('UI_Employ_F','好友'),
('UI_Employ_zhiyuan','支援'),
('UI_Employ_Gold','金币'),
('UI_di','第'),
('UI_zhang','章'),
('UI_dashuzi','零,一,二,三,四,五,六,七,八,九,十'),
('UI_QualityName','白,绿,蓝,紫,橙,金'),
('UI_Skill_miao','秒'),
('UI_Skill_cooldown','冷却时间: '),
('UI_Skill_zhudong','(主动技能)'),
('UI_Skill_beidong','(被动技能)'),
('UI_Skill_spelllength','施法距离: '),
('UI_HeroInfo','生命,攻击,物防,魔防,力量,智力,敏捷,耐力,攻击速度,移动速度,生命恢复,闪避等级,暴击等级,暴击伤害,物防穿透,魔防穿透,等级,法术'),
('UI_Quality_to_des',',[f2f2f2]白色[-],[6DCC3D]绿色[-],[3078F1]蓝色[-],[984AE7]紫色[-],[F4770A]橙色[-],[F4CD0A]金色[-]'),
('UI_RoleRace_to_des','中立,人族,兽族,精灵,亡灵,恶魔,龙族,'),
('UI_RoleJob_to_des',',战士,法师,射手,刺客,护卫,辅助,'),
('Level','级'),
('qua_skill_can_not_open_des','{0}[9c9c9c]品质时解锁[-]'),
('lvl_skill_can_not_open_des','{0}等级时解锁'),
('baby_open_me_lvl','该位置在主角{0}级时开放'),
('PowerTip','提示：每隔5分钟恢复体力值1点'),
('babytitle','献 祭'),
('babySysTitle','献祭后英雄将永久消失,并获得奖励'),
('babyButtonTitle','献 祭'),
('Equiptitle','分 解'),
('EquipSysTitle','圣器部件可以分解为同品质的圣器精华'),
('EquipButtonTitle','分 解'),
('SM','伙伴'),
('JN','技能'),
('JS','介绍'),
('goFight','请选择位置'),
('KuoChong_Friend','扩 充'),
('Good_Friend','好友'),
('PlayerPaiming','玩家排名'),
('TestPlayer','测试玩家'),
('Paiming','排名'),
('Max_Level','已达到最高等级'),
('ZaiChongzhi','再充'),
('ComeBe','即可成为'),
('relaxt','休  息'),
('Call','召  唤'),
('Card_Fight','上 阵'),
('NothaveGet','尚未获得'),
('RefreshTime','每日[f2f2f2]22[-]点结算'),
('revenge_CD','您的挑战时间还在CD中'),
('ReCd','是否重置CD时间'),
('HdHelpSting','圣器可以提升队伍中所有成员的战斗属性，大幅提高队伍战斗力；'||char(10)||'集齐整套圣器后可激活圣器技能；'||char(10)||'每套圣器的圣器特技都各不一样，合理的使用这些技能，能在战斗中达到扭转乾坤。'||char(10)||''),
('HdNeedMoney','消耗金币：'),
('SLHelpSting','玩法说明：'||char(10)||'操控队伍迎击各个入口处进攻的敌人，保护世界树不被摧毁；'||char(10)||'坚持到最后，击败关底BOSS，赢取战役奖励。'||char(10)||'每日[f2f2f2]24[-]点重置挑战次数。'||char(10)||''||char(10)||'胜利条件：消灭所有敌人；世界树生存。'||char(10)||''||char(10)||'失败条件：我方队员全灭或世界树被毁；'),
('SLRaceLimit','队伍中只能上阵{0}英雄'),
('BattleString','玩法简介：角斗场为玩家之间比武之用，将根据玩家等级自动分配到相应的区域。每日免费5次，退出不扣次数。'||char(10)||'普通奖励：战斗结束后，会获得一定的荣誉和金币；'||char(10)||'连胜奖励：战斗胜利时会累积胜利次数，连胜每满3次，将得到相应的奖励。'),
('Map_Opne','(开启)'),
('Map_Close','(未开启)'),
('s_SomeDays','天前'),
('s_SomeHours','小时前'),
('s_SomeMinutes','分钟前'),
('s_Award','领  取'),
('s_NoAward','未领取'),
('s_Reply','回  复'),
('s_Send','发  送'),
('s_Enter','确  定'),
('s_SendPlayer','发件人：'),
('s_ReplyPlayer','收件人：'),
('s_System','公告'),
('s_Reward','奖励'),
('s_Content','留言'),
('s_ex_gain_coin','召唤额外获得{0}个金币'),
('s_ex_gain_soul','召唤额外获得{0}个万能战魂'),
('s_GetShen','恭喜你获得'),
('s_GetNvShen','恭喜你获得了一个新'),
('s_tishengzhi','提升至'),
('s_xing','星'),
('s_suicong','英雄!'),
('s_GetNvShenSoul','恭喜你获得'),
('s_zhuahuachenghun','英雄！重复英雄转化为战魂'),
('s_ge','个'),
('can_use_soul','可用万能:'),
('soul_number','战魂数量:'),
('you_fight','你对'),
('you_fight_to','发起挑战，你'),
('you_win','获胜了'),
('you_lose','战败了'),
('fight_to_you','对你发起挑战，你'),
('position_down','排名降至第'),
('position_nochange','排名不变'),
('position_up','排名升至第'),
('wei','位'),
('sheng','胜'),
('coin','金币'),
('merit','征服'),
('repute','荣誉'),
('exp','经验'),
('diamand','钻石'),
('soul','战魂'),
('sta','体力'),
('Bag','是否扩充包裹'),
('BagNumber','格数?'),
('Bag_Use','使    用'),
('Bag_Sell','出    售'),
('shenyucishu','今日剩余次数:'),
('OpenLvl','级开放'),
('Nocishu','今日次数已用完'),
('meizhou','每周'),
('kaifang','开放'),
('xingqi','日,一,二,三,四,五,六'),
('zanweikaifang','暂未开放'),
('meitiankaifang','每日开放'),
('s_youxiaoqi','有效期剩余'),
('s_tian','天'),
('s_jikaifang','级开放'),
('s_guanbishijian','商店关闭时间:'),
('s_shuaxinshijian','商店刷新时间:'),
('s_shenyu','剩余 '),
('s_xiaoshi',' 小时'),
('s_shuaxingxiaohao','刷新本店货品'||char(10)||'（今日已刷新 '),
('s_shuaxingcishu',' 次）'),
('s_findbigmall','恭喜'||char(10)||'你发现了神秘商店，要不要去看一下？'),
('yekaHelp1','[ffc84b]充值[-] [f2f2f2]30[-][ffc84b] 元即可成为尊贵的月卡用户，享受以下特权：[-]'),
('yekaHelp2','[fbdc9d]1.每日上线可领取 [f2f2f2]100[-] 钻石'||char(10)||'2.月卡用户每日扫荡次数无限制'||char(10)||'3.解锁关卡连续扫荡功能'||char(10)||'4.解锁刷新精英关卡挑战次数功能[-]'||char(10)||''),
('Vip','特权'),
('Chongzhi','充值'),
('TrainTheme','点击使用经验卡'),
('TrainBaby','长按快速使用经验药'),
('AllType','全部'),
('JLingType','精灵'),
('SZhuType','兽族'),
('RLeiType','人族'),
('WLingType','亡灵'),
('TShuType','特殊'),
('NotCombat','(未上阵)'),
('HaveCombat','(已上阵)'),
('NotGet','(未获得)'),
('UnionCreateLvlLimit','主角等级不满{0}级无法创建'),
('UnionLvlLimit','需要主角等级'),
('UnionHuizhang','会长'),
('UnionZhanglao','长老'),
('UnionChengyuan','成员'),
('CheckTitle','无限制,设置等级,拒绝加入'),
('UnionEmpty','无'),
('UnionName','公会'),
('UnionJoinSuccess','您已成功加入公会'),
('UnionCreateSuccess','您已成功创建公会'),
('UnionID','公会ID：'),
('UnionBossNoReflash','无'),
('UnionSetOldMember','设为长老'),
('UnionCancelOldMember','撤销长老'),
('UnionSetUnionLeader','设为会长'),
('UnionKickMember','踢出公会'),
('UnionNameLimit','请输入6个字以内'),
('UnionWordLimit','请输入30字以内 (可选)'),
('UnionChangeWordLimit','请输入30字以内'),
('UnionSearchLimit','请输入公会ID'),
('UnionNowLimitTime','退出公会之后{0}小时内无法加入该公会'),
('UnionNextLimitTime','退出公会之后{0}小时内无法加入新公会'),
('UnionQuit','退出公会之后{0}小时内无法加入该公会，{1}小时内无法加入新公会，并且[E61717]公会币减半[-]，是否退出？'),
('UnionCreate','是否创建公会？'),
('UnioncAddFunbTimeLine1','贡献钻石为全体会员增加1次副本挑战次数'),
('UnioncAddFunbTimeLine2','（每人每日仅有1次贡献机会，贡献后其他会员将无法贡献）'),
('UnionIsSetUnionLeader','确定将会长之位传位给他人？ '),
('UnionJoinLvlLimit','未满{0}级无法加入任何公会'),
('UnionIsEmpty','暂时没有可以加入的公会'),
('UnionNameIsEmpty','公会名称不能为空'),
('UnionNameIsUesd','公会名重复'),
('UnionQuitSuccess','您已退出公会'),
('UnionAddFubenTime','所有公会成员的挑战次数都已增加'),
('UNionAddFubenTimeIsEmpty','今日增加副本次数已用完'),
('UnionLikeGodSuccess','膜拜成功,获得体力值'),
('UnionKickSomeOneSuccess','您已被踢出公会'),
('UnionLikeGodToMe','不可以膜拜自己'),
('UnionOldMemberLimit','当前长老数已满'),
('UnionLikeGod','膜 拜'),
('UnionCheckEmptyWord','公会名称不能存在空格'),
('ChatSend','发  送'),
('ChatLimit','请输入60字以内的聊天消息'),
('World','世界'),
('ChatLimitXiaolaba','请输入30字以内的喇叭消息'),
('SendEmptyContent','发送到消息不能为空'),
('LinkChatServer','聊天服务器尚未开启,请等待'),
('LinkUnionChat','您尚未登录公会聊天服务器,请等待'),
('ChatFree','免费'),
('ChatLvlLimit','主角未满{0}级，无法聊天'),
('SkillUpQuality','进  阶'),
('SkillJnd','获得1个技能点'),
('SkillFullJnd','技能点满'),
('SkillBuyJnd','购买技能点'),
('CharInit','初始化字符'),
('StarUp','升  星'),
('StarUpChengzhanglv','成长率'),
('StarMax','星级已满'),
('Saodang','扫  荡'),
('LvlNeed','所需等级: '),
('MomoShare','我正在玩《酷酷爱魔兽》，你也一起来吧'),
('Moneyfuhao','$'),
('winReward','胜利奖励'),
('paihangReward','排行榜奖励'),
('jiaodouReward','角斗场排行奖励'),
('jjcRwarad','竞技场排行奖励'),
('Denglu','登陆'),
('Denglutianshu','登陆天数'),
('chongzhishu','已冲值数'),
('dacheng','已达成'),
('jihuma','请输入激活码'),
('FreeTime','免费次数'),
('kongxian','空闲'),
('laterFree','后免费'),
('limittime','限时'),
('BigBang','暴击X3'),
('DeleteFriend','删除好友'),
('AddFriend','加好友'),
('FightFriend','切磋'),
('AddState','增加'),
('shangzhen','上阵'),
('des_shengXiaoType_cn',',,物理伤害,魔法伤害,真实伤害,生命回复,魔法回复,'),
('des_effect_impact_type_cn',',生命值,生命恢复,魔法值,魔法恢复,白天视野,晚上视野,转身速度,移动速度,物防穿透,魔防穿透,攻击,不能攻击,攻击速度,暴击伤害,暴击强度,物防,魔防,闪避强度,生命偷取,护盾,伤害类型,角色等级,角色品质,攻击距离,警戒范围,AI范围,视野范围,28,29,力量,敏捷,智力,耐力,生命恢复百分比,抗性,冷却缩减,法术,法术护盾,39'),
('prop_descrip_cn',',生命值,生命恢复,魔法值,魔法恢复,白天视野,晚上视野,转身速度,移动速度,物防穿透,魔防穿透,攻击,不能攻击,攻击速度,暴击伤害,暴击强度,物防,魔防,闪避强度,生命偷取,护盾,伤害类型,角色等级,角色品质,攻击距离,警戒范围,AI范围,视野范围,28,29,力量,敏捷,智力,耐力,生命恢复百分比,抗性,冷却缩减,法术,法术护盾,39'),
('zuorizuigaoshengli','昨日最高胜利'),
('jinriqian','今日前'),
('kuaisuzhandou','场可快速战斗'),
('getallreward','今日角斗场连胜奖励已全部领取'),
('morewin','再胜'),
('huodejiangli','场可获得奖励'),
('tiaozhan','挑 战'),
('loading','加载中...'),
('loadmail','正在加载邮件。。。。'),
('qu','区'),
('Position1','通关普通、精英副本成就奖励'),
('Position2','可使用角斗场荣誉点数兑换'),
('Position3','角斗场连胜获得'),
('Position4','可使用竞技场征服点数兑换'),
('Position5','充值奖励中获得'),
('Position6','普通召唤中获得'),
('Position7','英雄召唤中获得'),
('Position8','可使用公会币兑换'),
('Position9','远征获得'),
('yz_tip','远征提示'),
('friendjihuo','激活'),
('friendnotjihuo','未激活'),
('battlejiesuan','角斗场奖励根据每天24:00结算时的排名发放邮件，详细奖励：'),
('jjcjiesuan','竞技场奖励根据每天22:00结算时的排名发放邮件，详细奖励：'),
('AF27','网络连接超时，请稍后再试'),
('AF28','网络连接失败，请检查网络'),
('EF1','创建角色失败'),
('EF2','创建角色失败，该账号已有角色'),
('EF3','角色名已被使用'),
('EF4','角色名含有非法字符'),
('EF5','角色名不能超过6个字'),
('EF13','职业选择错误'),
('DT82','角色名不合法'),
('DT100','角色名含有无法显示的字符'),
('AC1','等级不足'),
('DT21','钻石不足'),
('DT76','等级不足，无法扫荡'),
('DT77','三星通关后才能扫荡'),
('DT106','设置队长成功'),
('DT128','通关{0}后开启精英副本'),
('DT129','通关本章普通副本后开启'),
('DT149','今日重置次数已用完'),
('DT19','钻石不足，无法召唤'),
('DT39','已达到最高品质，无法进阶'),
('DT45','金币不足，无法进阶'),
('DT89','进阶材料不足'),
('DT92','等级不足，无法进阶'),
('DT134','已达到最高星级'),
('DT135','该英雄尚未激活'),
('DT136','战魂不足，无法升星'),
('BT11','英雄进阶成功'),
('HE1','该英雄不存在或已锁定'),
('HE2','进阶所需的英雄材料不足'),
('HE3','金币不足'),
('HE4','英雄等级不足，无法进阶'),
('HE5','英雄已达到最高品质'),
('HE7','英雄背包已扩充到最大'),
('HE8','钻石不足，无法扩充英雄背包'),
('EF12','钻石不足，无法购买金币'),
('购买金币','是否花费{1}钻石购买{0}金币?'),
('PC1','背包初始化失败'),
('AC8','无法开始战斗，请重新匹配'),
('DT175','今日远征刷新次数已用完'),
('CF2','是否花费{1}钻石扩充好友上限?'),
('CF3','请输入要添加的好友ID'),
('CF5','是否添加{0}为好友?'),
('DT46','好友上限已扩充到最大'),
('DT65','不能添加自己为好友'),
('DT66','ID至少为5位数字'),
('DT171','消息内容不能为空'),
('DT172','小喇叭数量不足'),
('DT156','只能输入数字哦~'),
('DT158','今日已膜拜过'),
('DT162','您已在一个公会中'),
('DT163','该公会成员已满'),
('DT164','等级不足，无法加入该公会'),
('DT165','该公会不存在'),
('Panel_SelDungeon16','扫 荡'),
('Fightzhengrong','当前阵容');

CREATE TABLE "role_create_config" (role_job INTEGER NOT NULL DEFAULT 0, ModelPath TEXT NOT NULL DEFAULT '', WeaponModelPath TEXT NOT NULL DEFAULT '', name TEXT NOT NULL DEFAULT '', detail1 TEXT NOT NULL DEFAULT '', detail2 TEXT NOT NULL DEFAULT '');
INSERT INTO "role_create_config" VALUES
(1,'Hero0_M_t4','','战士','近战物理职业，生命和防御出众','擅长冲锋陷阵，保护队友'),
(2,'Hero1_M_t4','','法师','远程魔法职业，技能伤害极高','擅长群体攻击，身体较脆弱'),
(3,'Hero2_F_t4','','射手','远程物理职业，攻击速度快','擅长持续输出，灵活机动');


-- heroes
CREATE TABLE "Tavern" (id INTEGER NOT NULL DEFAULT 0, lvl INTEGER NOT NULL DEFAULT 0, role_id INTEGER NOT NULL DEFAULT 0, repute INTEGER NOT NULL DEFAULT 0, describe TEXT NOT NULL DEFAULT '', soul_id INTEGER NOT NULL DEFAULT 0, weight INTEGER NOT NULL DEFAULT 0);
INSERT INTO "Tavern" VALUES
(1,1,5011,100,'森林游侠',6001,50),
(2,1,5021,100,'兽人战士',6002,35),
(3,1,5031,100,'亡灵法师',6003,15);
INSERT INTO "role_skill" VALUES
(5011,50111,0,0,0,'0','0','0','0'),
(5021,50211,0,0,0,'0','0','0','0'),
(5031,50311,0,0,0,'0','0','0','0');
-- shops, recharge, rewards
INSERT INTO "daily_reward" VALUES
(3,'初战告捷','赢得1次副本','UI_Icon_Task,UI_Icon_Task_Dungeon',1,1,'0',4,0),
(4,'招募','召唤1次英雄','UI_Icon_Task,UI_Icon_Task_Summon',3,1,'0',4,0),
(5,'采购','在商店购买1次','UI_Icon_Task,UI_Icon_Task_Shop',4,1,'0',4,0);
INSERT INTO "shop" VALUES
(6,4,30,1,2,1041,1,'',''),
(7,8,100,1,5,1060,1,'',''),
(8,9,100,1,6,1061,1,'','');
INSERT INTO "Multiplex_Language" VALUES
('SC1','没有该商品'),
('SC2','等级不足'),
('SC3','货币不足'),
('SC4','已超出购买次数'),
('SC5','激活码无效'),
('SC6','激活码已使用'),
('RW1','任务尚未完成'),
('RW2','奖励已领取'),
('RW3','钻石不足'),
('DT81','充值成功，获得{0}钻石'),
('DT130','月卡购买成功');
-- social
-- a player's trumpet message (xiaoLaBaInput's template 99001, shown by xiaoLaBaShowMgr at level 4): name, then the text; 20 diamonds
INSERT INTO "broadcast" VALUES
(99001,'',0,4,10,1,'',20,'fill_1_1,：,fill_8_2,[ffffff]','');
-- the union notices whose texts lgUnionMsg gives in its comments
INSERT INTO "Multiplex_Language" VALUES
('DT154','屏蔽字或者特殊符号'),
('DT157','没有这个公会哦');
-- stage rewards
-- a stage's reward column is the reward bundle the client shows (RewardBundle) and the server gives at Map.over and sweeps:
-- 300 coins a chapter, one white ore and one yellow scroll; elite stages twice that
UPDATE "map" SET reward='{"coin":'||(300*areaID*mapType)||',"resource":[{"id":5000,"qtt":'||mapType||'},{"id":5005,"qtt":'||mapType||'}]}' WHERE areaID>0;
-- items, equipment, artifacts
INSERT INTO "role_skill" VALUES
(1,101,102,0,0,'0','0','0','0'),(11,101,102,0,0,'0','0','0','0'),(21,101,102,0,0,'0','0','0','0'),(31,101,102,0,0,'0','0','0','0'),
(2,103,104,0,0,'0','0','0','0'),(12,103,104,0,0,'0','0','0','0'),(22,103,104,0,0,'0','0','0','0'),(32,103,104,0,0,'0','0','0','0'),
(3,101,104,0,0,'0','0','0','0'),(13,101,104,0,0,'0','0','0','0'),(23,101,104,0,0,'0','0','0','0'),(33,101,104,0,0,'0','0','0','0');
INSERT INTO "item" VALUES
(1063,'UI_Icon_Items,UI_Icon_Items_1063','技能点药水',2,15,5,0,0,1,'使用后获得5个技能点',200,99,0,1,0,1),
(1071,'UI_Icon_Items,UI_Icon_Items_1071','活动礼包',3,16,0,0,0,1,'打开获得活动奖励',300,99,5,1,0,0);
INSERT INTO "item_resources" VALUES
(5020,'UI_Icon_Essence,UI_Icon_Essence_1','白色圣器精华',100,1,6,0,0,'圣器分解所得',1,0,999,2,'0',1),
(5021,'UI_Icon_Essence,UI_Icon_Essence_2','精良圣器精华',200,2,6,0,0,'圣器分解所得',1,0,999,2,'0',1);
-- the player's own equipment: one piece per slot (pos 1-6) at quality 1, quality 2 after an upgrade
CREATE TABLE "equip" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', quality INTEGER NOT NULL DEFAULT 0, pos INTEGER NOT NULL DEFAULT 0, slot1 INTEGER NOT NULL DEFAULT 0, slot2 INTEGER NOT NULL DEFAULT 0, fbxName TEXT NOT NULL DEFAULT '', icon TEXT NOT NULL DEFAULT '', stamina TEXT NOT NULL DEFAULT '', strength TEXT NOT NULL DEFAULT '', agile TEXT NOT NULL DEFAULT '', wit TEXT NOT NULL DEFAULT '', prop_type1 INTEGER NOT NULL DEFAULT 0, prop1 TEXT NOT NULL DEFAULT '', prop_type2 INTEGER NOT NULL DEFAULT 0, prop2 TEXT NOT NULL DEFAULT '', lvl_coin INTEGER NOT NULL DEFAULT 0, q_up_item1 TEXT NOT NULL DEFAULT '', q_up_item2 TEXT NOT NULL DEFAULT '', q_up_item3 TEXT NOT NULL DEFAULT '', equip_type INTEGER NOT NULL DEFAULT 0, quality_up_to_id INTEGER NOT NULL DEFAULT 0);
INSERT INTO "equip" VALUES
(101,'剑',1,1,0,0,'','UI_Icon_Equip,UI_Icon_Equip_101','0','2,1,1','0','0',11,'20,10,2',0,'0',1,'0','0','0',0,102),
(102,'精良剑',2,1,0,0,'','UI_Icon_Equip,UI_Icon_Equip_102','0','2,1,1','0','0',11,'20,10,2',0,'0',1,'0','0','0',0,0),
(201,'头盔',1,2,0,0,'','UI_Icon_Equip,UI_Icon_Equip_201','0','0','0','0',16,'10,5,1',0,'0',1,'0','0','0',0,202),
(202,'精良头盔',2,2,0,0,'','UI_Icon_Equip,UI_Icon_Equip_202','0','0','0','0',16,'10,5,1',0,'0',1,'0','0','0',0,0),
(301,'铠甲',1,3,0,0,'','UI_Icon_Equip,UI_Icon_Equip_301','0','0','0','0',16,'15,8,2',0,'0',1,'0','0','0',0,302),
(302,'精良铠甲',2,3,0,0,'','UI_Icon_Equip,UI_Icon_Equip_302','0','0','0','0',16,'15,8,2',0,'0',1,'0','0','0',0,0),
(401,'项链',1,4,0,0,'','UI_Icon_Equip,UI_Icon_Equip_401','0','0','0','0',1,'50,25,5',0,'0',1,'0','0','0',0,402),
(402,'精良项链',2,4,0,0,'','UI_Icon_Equip,UI_Icon_Equip_402','0','0','0','0',1,'50,25,5',0,'0',1,'0','0','0',0,0),
(501,'戒指',1,5,0,0,'','UI_Icon_Equip,UI_Icon_Equip_501','0','2,1,1','0','0',11,'10,5,1',0,'0',1,'0','0','0',0,502),
(502,'精良戒指',2,5,0,0,'','UI_Icon_Equip,UI_Icon_Equip_502','0','2,1,1','0','0',11,'10,5,1',0,'0',1,'0','0','0',0,0),
(601,'战靴',1,6,0,0,'','UI_Icon_Equip,UI_Icon_Equip_601','0','0','0','0',1,'30,15,3',0,'0',1,'0','0','0',0,602),
(602,'精良战靴',2,6,0,0,'','UI_Icon_Equip,UI_Icon_Equip_602','0','0','0','0',1,'30,15,3',0,'0',1,'0','0','0',0,0);
CREATE TABLE "equip_level_up_need" (lvl INTEGER NOT NULL DEFAULT 0, coin INTEGER NOT NULL DEFAULT 0);
INSERT INTO "equip_level_up_need" WITH RECURSIVE n(l) AS (SELECT 1 UNION ALL SELECT l + 1 FROM n WHERE l < 60) SELECT l, 50 FROM n;
CREATE TABLE "equip_weight" (type TEXT NOT NULL DEFAULT '', quality TEXT NOT NULL DEFAULT '');
INSERT INTO "equip_weight" VALUES ('1,1,1.2,1,1,1','1,1.5,2,3,4,5');
-- quality-up materials by slot (1-6) and quality (1-5): ore of that quality and coin
CREATE TABLE "equip_quality_up_need" (cur_quality INTEGER NOT NULL DEFAULT 0, qua_lvl INTEGER NOT NULL DEFAULT 0, need1 TEXT NOT NULL DEFAULT '', need2 TEXT NOT NULL DEFAULT '', need3 TEXT NOT NULL DEFAULT '', need4 TEXT NOT NULL DEFAULT '', need5 TEXT NOT NULL DEFAULT '');
INSERT INTO "equip_quality_up_need" WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 29)
SELECT i / 5 + 1, i % 5 + 1, (5000 + i % 5) || ',' || ((i % 5 + 1) * 5), '1,' || ((i % 5 + 1) * 1000), '0', '0', '0' FROM n;
-- a new role's first stock: item, resource and artifact (hallow) ids
CREATE TABLE "start_stock" (id INTEGER NOT NULL DEFAULT 0, qtt INTEGER NOT NULL DEFAULT 0);
INSERT INTO "start_stock" VALUES
(1060,1),(1040,1),(1041,2),(1061,2),(1062,2),(1063,1),(1071,1),(5000,20),(5005,10),(3001,3),(3002,1);
INSERT INTO "start_stock" VALUES (1050,3);	-- hero experience potions for the hero list's ExpButton
-- backpack pages 3 and 4 (cells 40-79) for sale
UPDATE "mixed_config" SET config = json_set(config, '$.packageMax.buy', json('[{"page":1,"price":50},{"page":2,"price":100},{"page":3,"price":10},{"page":4,"price":20}]')) WHERE id = 7;
INSERT INTO "Multiplex_Language" VALUES
('PC2','背包格子数错误'),('PC3','背包已扩充到最大'),('PC4','钻石不足，无法扩充背包'),('PC5','道具数量不足'),('PC6','该道具不能出售'),
('EF6','道具数量不足'),('EF7','该道具不能在这里使用'),('EF8','道具使用失败'),('EF9','道具使用失败'),
('HC1','该位置不能装备这件圣器'),('HC2','没有这件圣器'),('HC3','这件圣器已装备在其他位置'),('HC4','圣器正在升级'),('HC5','圣器已达到满级'),
('HC6','金币不足'),('HC7','升级材料不足'),('HC8','没有这件圣器'),('HC9','装备中的圣器不能出售'),
('DT1','已达到最高品质'),('DT33','圣器升级成功'),('DT34','圣器升级失败'),('DT37','圣器已达到满级'),('DT38','升级材料不足'),('DT68','分解成功'),
('DT112','装备中的圣器不能分解'),('DT56','获得{0}征服'),('DT57','获得{0}金币'),('DT58','获得{0}钻石'),('DT59','获得{0}体力'),('DT60','获得{0}经验'),
('DT61','获得{0}荣誉'),('DT62','出售获得{0}金币'),('DT107','获得{0}技能点'),('CF6','获得{0}'),
('BF2','强化材料不足'),('EQ1','装备升级失败'),('BF3','装备等级不能超过主角等级'),('BF4','进阶材料不足'),('BT2','强化成功'),('BT3','进阶成功'),('SkillNoJnd','技能点不足');
-- dungeon notices (locked tabs, Map.start refused) and the stamina purchase question
INSERT INTO "Multiplex_Language" VALUES
('DT44','竞技场{0}级开放'),
('DT64','角斗场{0}级开放'),
('DT97','试炼{0}级开放'),
('MS1','关卡不存在'),
('MS2','体力不足'),
('MS3','等级不足'),
('MS4','今日挑战次数已用完'),
('购买体力','是否花费{1}钻石购买{0}点体力?');

-- battle scene
-- the first chapter's wolves and archers hit a new role's hero less hard, so that auto fight wins 1-1
UPDATE "role" SET str_normalAttack = '10,1', str_magicattack = '8,1' WHERE ID IN (9001, 9002);
-- pvp
-- notices of the arena (buying attempts without diamonds, cooldown), the battlefield's refused starts (BattleManager.OnBattleStart)
-- and adding a friend from another player's view (uiRoleWatchMag.applyAddFriend)
INSERT INTO "Multiplex_Language" VALUES
('DT55','钻石不足'),('JJC1','挑战冷却中'),('DT138','请先进入战场'),('DT139','对手已变更, 请重新匹配'),('DT140','等级不足, 不能进入战场'),
('DT51','好友已满'),('DT101','已是好友');
-- refusals by code, as the shop's SC<code>: a hero's skill-up (PlayerStats, troop.skillUp), a friend invite and
-- a friend place bought (FriendManager, friend.invite and extendMaxCount), a mail sent (DataLoader, mail.sendMail)
INSERT INTO "Multiplex_Language" VALUES
('TS1','技能升级失败'),('TS2','金币不足'),('TS3','技能等级不能超过英雄等级'),
('FI1','该玩家不存在'),('FI2','已是好友'),('FI3','好友已满'),('FE1','好友上限已扩充到最大'),('FE2','钻石不足'),
('ML1','该玩家不存在');

-- skills: definitions
-- a skill (ConfigManager.GetSkill): name, describe (@<key>@ = SkillData.GetCurrentValue(key)), cooldown (s), type (SkillTargetFlag),
-- className (the xdSkillBase component), sttType (SkillTeamTarget), clickMode (SkillCastKind), ai_param (SkillAiController), icon;
-- its effect: effectType (SkillDamageKind), impact_type (RoleProperty it scales), spellModifyValue (times that property),
-- and the value added: lvlBaseValue + lvlAddValue * level + lvlQModifyValue * quality
CREATE TABLE "skill" (id INTEGER NOT NULL DEFAULT 0, name TEXT NOT NULL DEFAULT '', describe TEXT NOT NULL DEFAULT '', coldTime INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0, className TEXT NOT NULL DEFAULT '', sttType INTEGER NOT NULL DEFAULT 0, clickMode INTEGER NOT NULL DEFAULT 0, ai_param TEXT NOT NULL DEFAULT '', icon_atlas TEXT NOT NULL DEFAULT '', icon_spriteName TEXT NOT NULL DEFAULT '', effectType INTEGER NOT NULL DEFAULT 0, impact_type INTEGER NOT NULL DEFAULT 0, spellModifyValue REAL NOT NULL DEFAULT 0, lvlBaseValue REAL NOT NULL DEFAULT 0, lvlAddValue REAL NOT NULL DEFAULT 0, lvlQModifyValue REAL NOT NULL DEFAULT 0);
INSERT INTO "skill" VALUES
(101,'重击','对目标造成@<DamagePer>@%攻击力加@<damage>@点伤害',6,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_101',2,11,0.5,2,2,1),
(102,'烈焰冲击','对目标造成@<DamagePer>@%法术攻击加@<damage>@点法术伤害',8,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_102',3,37,0.5,2,2,1),
(103,'穿刺射击','对目标造成@<DamagePer>@%攻击力加@<damage>@点伤害',5,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_103',2,11,0.5,2,2,1),
(104,'暗影箭','对目标造成@<DamagePer>@%法术攻击加@<damage>@点法术伤害',7,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_104',3,37,0.5,2,2,1),
(201,'圣骑士之力','对目标造成@<DamagePer>@%攻击力加@<damage>@点伤害',10,4,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_201',2,11,0.5,2,2,1),
(50111,'连射','对目标造成@<DamagePer>@%攻击力加@<damage>@点伤害',6,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_50111',2,11,0.5,2,2,1),
(50211,'旋风斩','对目标造成@<DamagePer>@%攻击力加@<damage>@点伤害',6,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_50211',2,11,0.5,2,2,1),
(50311,'死亡缠绕','对目标造成@<DamagePer>@%法术攻击加@<damage>@点法术伤害',7,1,'commonAddEffect',1,1,'0,100','UI_Icon_Skill','UI_Icon_Skill_50311',3,37,0.5,2,2,1);
