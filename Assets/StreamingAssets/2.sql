BEGIN TRANSACTION;
CREATE TABLE stores (_id INTEGER, _name TEXT, _resource_info TEXT);
INSERT INTO stores (_id,_name,_resource_info) VALUES (2,'Config','');

CREATE TABLE store2cats (_id INTEGER, _name TEXT, _resource_info TEXT, _is_simple_item INTEGER);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (1,'Gems','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (2,'Coins','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (3,'Quests','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (4,'Meta Json','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (5,'Game Constants','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (9,'Gift Catalog','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (7,'Order Clients','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (8,'Visitors','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (10,'Daily Login','',1);
INSERT INTO store2cats (_id,_name,_resource_info,_is_simple_item) VALUES (11,'Tickets','',1);

CREATE TABLE store2cat1items (_id INTEGER, _name TEXT, _resource_info TEXT, bundle_identifier TEXT, description TEXT, points INTEGER, price_tier INTEGER, value TEXT, type INTEGER, display_order INTEGER, available_sale_sku TEXT, min_version REAL, max_version REAL, available_sale_values TEXT, should_display INTEGER);
INSERT INTO store2cat1items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (1,'Pile of Gems','','com.farm.gems10','Pile of Gems',10,1,'0.99',1,1,'',1.0,0.0,'{}',1);
INSERT INTO store2cat1items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (2,'Bag of Gems','','com.farm.gems55','Bag of Gems',55,2,'4.99',1,2,'',1.0,0.0,'{}',1);
INSERT INTO store2cat1items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (3,'Chest of Gems','','com.farm.gems120','Chest of Gems',120,3,'9.99',1,3,'',1.0,0.0,'{}',1);

CREATE TABLE store2cat2items (_id INTEGER, _name TEXT, _resource_info TEXT, bundle_identifier TEXT, description TEXT, points INTEGER, price_tier INTEGER, value TEXT, type INTEGER, display_order INTEGER, available_sale_sku TEXT, min_version REAL, max_version REAL, available_sale_values TEXT, should_display INTEGER);
INSERT INTO store2cat2items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (1,'Pile of Coins','','com.farm.coins500','Pile of Coins',500,1,'0.99',2,1,'',1.0,0.0,'{}',1);
INSERT INTO store2cat2items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (2,'Bag of Coins','','com.farm.coins3000','Bag of Coins',3000,2,'4.99',2,2,'',1.0,0.0,'{}',1);
INSERT INTO store2cat2items (_id,_name,_resource_info,bundle_identifier,description,points,price_tier,value,type,display_order,available_sale_sku,min_version,max_version,available_sale_values,should_display) VALUES (3,'Chest of Coins','','com.farm.coins7000','Chest of Coins',7000,3,'9.99',2,3,'',1.0,0.0,'{}',1);

CREATE TABLE store2cat3items (_id INTEGER, _name TEXT, _resource_info TEXT, description TEXT, hint_description TEXT, type INTEGER, sub_type INTEGER, count TEXT, item_key TEXT, reward_xp TEXT, reward_currency TEXT, reward_items TEXT, unlock_level INTEGER, pre_req_quest_id TEXT, sorting_order INTEGER, stage_timer TEXT, min_version REAL, max_version REAL, google_play_id TEXT);
INSERT INTO store2cat3items (_id,_name,_resource_info,description,hint_description,type,sub_type,count,item_key,reward_xp,reward_currency,reward_items,unlock_level,pre_req_quest_id,sorting_order,stage_timer,min_version,max_version,google_play_id) VALUES (1,'Wheat Farmer','','Harvest wheat','Plant wheat on a field and harvest it',1,2,'1,2|2,10|3,30','3_2_1','1,5|2,10|3,20','1,1,2|2,1,3|3,1,5','',1,'',1,'',1.0,0.0,'quest_1');
INSERT INTO store2cat3items (_id,_name,_resource_info,description,hint_description,type,sub_type,count,item_key,reward_xp,reward_currency,reward_items,unlock_level,pre_req_quest_id,sorting_order,stage_timer,min_version,max_version,google_play_id) VALUES (2,'Egg Collector','','Collect eggs','Feed the chickens and collect their eggs',4,1,'1,2|2,10|3,30','','1,5|2,10|3,20','1,1,2|2,1,3|3,1,5','',1,'',2,'',1.0,0.0,'quest_2');
INSERT INTO store2cat3items (_id,_name,_resource_info,description,hint_description,type,sub_type,count,item_key,reward_xp,reward_currency,reward_items,unlock_level,pre_req_quest_id,sorting_order,stage_timer,min_version,max_version,google_play_id) VALUES (3,'Delivery Man','','Deliver truck orders','Fill orders on the orders board',5,1,'1,1|2,5|3,15','','1,5|2,10|3,20','1,1,2|2,1,3|3,1,5','',1,'',3,'',1.0,0.0,'quest_3');

CREATE TABLE store2cat4items (_id INTEGER, _name TEXT, _resource_info TEXT);
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (1,'level','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (2,'itemCountProb','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (3,'itemTypeProb','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (4,'productProb','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (7,'trainOrderCoins','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (8,'NPC','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (9,'localization','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (10,'peddlerCoins','');
INSERT INTO store2cat4items (_id,_name,_resource_info) VALUES (11,'presetOrders','');

CREATE TABLE store2cat5items (_id INTEGER, _name TEXT, _resource_info TEXT, npc_constants TEXT, invite_constants TEXT, rate_us_constants TEXT, train_order_constants TEXT, peddler_constants TEXT, mine_constants TEXT);
INSERT INTO store2cat5items (_id,_name,_resource_info,npc_constants,invite_constants,rate_us_constants,train_order_constants,peddler_constants,mine_constants) VALUES (1,'Constants','','{"unlock_level":1,"max_npc":2,"min_time_interval":5,"max_time_interval":10,"xp_awarded":2,"coins_awarded":{"1_10":{"min_coins":5,"max_coins":20}},"invalid_items":[],"max_tries":5}','{}','{"min_level":3}','{"train_unlockLevel":3,"train_greenAcre_unlockLevel":3,"train_shortcut_cost":2,"train_arrival_interval":20,"train_on_station_interval":60,"train_order_start_time":1388534400,"train_repair_time":10,"repair_cost_coins":50,"repair_cost_gems":2,"repair_cost_currency_type":2,"repair_short_cut_cost":2,"train_base_points":10,"train_bonus_time_factor":60,"train_order_min_rate":0.8,"train_order_max_rate":1.2,"xp_scale_factor_min":1.0,"xp_scale_factor_max":1.5,"train_points_factor_for_help":0.5,"item_max_quantity":5,"max_help_orders_limit":2,"no_of_frieght_cars":3,"tickets_reward_count":1,"leadeboard_display_user_limit":10,"ticket_prob_map":{"2_11_1":50,"2_11_2":30,"2_11_3":15,"2_11_4":5}}','{"peddler_stay_time":30,"min_time_interval":5,"max_time_interval":10,"min_quantity":1,"max_quantity":5,"unlock_level":1,"free_special_order_count":1,"special_order_min_price_factor":1,"special_order_cost":2}','{"unlock_level":3,"max_dynamite_limit":3,"min_dynamite_limit":1,"speed_up_cost":2,"wait_time":10,"dynamite_and_cost_info":{"1":{"speed_up_cost":1,"wait_time":5},"2":{"speed_up_cost":2,"wait_time":10},"3":{"speed_up_cost":3,"wait_time":15}},"items_prob_map":{"2_1_1_1":10,"2_2_1_20":40,"3_5_3_1":25,"3_5_6_1":25}}');

CREATE TABLE store2cat9items (_id INTEGER, _name TEXT, _resource_info TEXT, description TEXT, no_of_vouchers INTEGER, gems_awarded INTEGER, start_time TEXT, end_time TEXT, display_order INTEGER, probabilities TEXT, min_version REAL, max_version REAL);

CREATE TABLE store2cat7items (_id INTEGER, _name TEXT, _resource_info TEXT, xp_multiplier REAL, coin_multiplier REAL);
INSERT INTO store2cat7items (_id,_name,_resource_info,xp_multiplier,coin_multiplier) VALUES (1,'Farmer Joe','',1.0,1.0);
INSERT INTO store2cat7items (_id,_name,_resource_info,xp_multiplier,coin_multiplier) VALUES (2,'Granny May','',1.2,1.1);

CREATE TABLE store2cat8items (_id INTEGER, _name TEXT, _resource_info TEXT, dialog_text TEXT, walking_speed REAL, idle_interval REAL, success_rate INTEGER, coin_multiplier REAL);
INSERT INTO store2cat8items (_id,_name,_resource_info,dialog_text,walking_speed,idle_interval,success_rate,coin_multiplier) VALUES (1,'Visitor Tom','','Hello! May I buy this?',300.0,3.0,100,1.2);
INSERT INTO store2cat8items (_id,_name,_resource_info,dialog_text,walking_speed,idle_interval,success_rate,coin_multiplier) VALUES (2,'Visitor Ann','','What a lovely farm!',360.0,2.0,100,1.5);

CREATE TABLE store2cat10items (_id INTEGER, _name TEXT, _resource_info TEXT, premium_plays_day INTEGER, number_of_goods_items INTEGER, number_of_tools_items INTEGER, number_of_expansion_items INTEGER, number_of_gems_items INTEGER, number_of_coins_items INTEGER, prob_goods INTEGER, prob_tools INTEGER, prob_expansions INTEGER, prob_gems INTEGER, prob_coins INTEGER, coin_base_amount INTEGER, coin_rand_min REAL, coin_rand_max REAL, gems_amount TEXT, premium_cost_list TEXT);
INSERT INTO store2cat10items (_id,_name,_resource_info,premium_plays_day,number_of_goods_items,number_of_tools_items,number_of_expansion_items,number_of_gems_items,number_of_coins_items,prob_goods,prob_tools,prob_expansions,prob_gems,prob_coins,coin_base_amount,coin_rand_min,coin_rand_max,gems_amount,premium_cost_list) VALUES (1,'Daily Spin','',2,2,2,1,1,2,30,20,10,10,30,20,1.0,3.0,'[1,2,3]','[2,4]');

CREATE TABLE store2cat11items (_id INTEGER, _name TEXT, _resource_info TEXT, description TEXT, probability INTEGER, gems_cost REAL);
INSERT INTO store2cat11items (_id,_name,_resource_info,description,probability,gems_cost) VALUES (1,'Bronze Ticket','','Bronze Ticket',50,2.0);
INSERT INTO store2cat11items (_id,_name,_resource_info,description,probability,gems_cost) VALUES (2,'Silver Ticket','','Silver Ticket',30,4.0);
INSERT INTO store2cat11items (_id,_name,_resource_info,description,probability,gems_cost) VALUES (3,'Gold Ticket','','Gold Ticket',15,8.0);
INSERT INTO store2cat11items (_id,_name,_resource_info,description,probability,gems_cost) VALUES (4,'Diamond Ticket','','Diamond Ticket',5,15.0);

-- French (K1): the columns the store queries read with the language suffix; names not translated here stay as in English.
ALTER TABLE stores ADD COLUMN _name_fr TEXT;
UPDATE stores SET _name_fr = _name;
ALTER TABLE store2cats ADD COLUMN _name_fr TEXT;
UPDATE store2cats SET _name_fr = _name;
ALTER TABLE store2cat1items ADD COLUMN _name_fr TEXT;
UPDATE store2cat1items SET _name_fr = _name;
ALTER TABLE store2cat2items ADD COLUMN _name_fr TEXT;
UPDATE store2cat2items SET _name_fr = _name;
ALTER TABLE store2cat3items ADD COLUMN _name_fr TEXT;
ALTER TABLE store2cat3items ADD COLUMN description_fr TEXT;
ALTER TABLE store2cat3items ADD COLUMN hint_description_fr TEXT;
UPDATE store2cat3items SET _name_fr = _name, description_fr = description, hint_description_fr = hint_description;
ALTER TABLE store2cat4items ADD COLUMN _name_fr TEXT;
UPDATE store2cat4items SET _name_fr = _name;
ALTER TABLE store2cat5items ADD COLUMN _name_fr TEXT;
UPDATE store2cat5items SET _name_fr = _name;
ALTER TABLE store2cat9items ADD COLUMN _name_fr TEXT;
UPDATE store2cat9items SET _name_fr = _name;
ALTER TABLE store2cat7items ADD COLUMN _name_fr TEXT;
UPDATE store2cat7items SET _name_fr = _name;
ALTER TABLE store2cat8items ADD COLUMN _name_fr TEXT;
UPDATE store2cat8items SET _name_fr = _name;
ALTER TABLE store2cat10items ADD COLUMN _name_fr TEXT;
UPDATE store2cat10items SET _name_fr = _name;
ALTER TABLE store2cat11items ADD COLUMN _name_fr TEXT;
UPDATE store2cat11items SET _name_fr = _name;

COMMIT;
