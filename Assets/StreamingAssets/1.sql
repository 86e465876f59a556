BEGIN TRANSACTION;
CREATE TABLE stores (_id INTEGER, _name TEXT, _resource_info TEXT);
INSERT INTO stores (_id,_name,_resource_info) VALUES (1,'Farm','');

CREATE TABLE store1cats (_id INTEGER, _name TEXT, _resource_info TEXT, _is_simple_item INTEGER);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (3,'Featured','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (2,'Decorations','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (4,'Animals','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (5,'Trees','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (6,'Makers','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (7,'Animal Houses','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (8,'Obstacles','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (11,'Storage','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (12,'Expansions','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (9,'Pet Houses','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (10,'Pets','',0);
INSERT INTO store1cats (_id,_name,_resource_info,_is_simple_item) VALUES (1,'Roadside Shop','',0);

CREATE TABLE store1cat1prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER);

CREATE TABLE store1cat3prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER);
INSERT INTO store1cat3prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states) VALUES (1,'Farm House','','','',1.0,0.0,0,0,1,1,'',0,10,0.0,0,0,0,4,4,0,0,0.5,0.5,0,0,0,0,1);
INSERT INTO store1cat3prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states) VALUES (2,'Orders Board','','','',1.0,0.0,0,0,1,1,'',0,19,0.0,0,0,0,2,2,0,0,0.5,0.5,0,0,0,0,1);

CREATE TABLE store1cat2prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, movable_to_inventory INTEGER, is_fence INTEGER);
INSERT INTO store1cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,movable_to_inventory,is_fence) VALUES (1,'Flower Pot','','2,20,0,0','2,5',1.0,0.0,0,0,1,1,'',1,6,0.0,1,0,0,1,1,0,0,0.5,0.5,0,0,1,1,1,1,0);
INSERT INTO store1cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,movable_to_inventory,is_fence) VALUES (2,'Bench','','2,50,0,0','2,10',1.0,0.0,0,0,1,2,'',2,6,0.0,2,0,0,2,1,0,0,0.5,0.5,1,0,1,1,1,1,0);
INSERT INTO store1cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,movable_to_inventory,is_fence) VALUES (3,'Wooden Fence','','2,10,0,0','2,2',1.0,0.0,0,0,1,1,'',1,6,0.0,3,0,0,1,1,0,0,0.5,0.5,0,0,1,1,1,1,1);
INSERT INTO store1cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,movable_to_inventory,is_fence) VALUES (4,'Statue','','1,5,0,0','2,20',1.0,0.0,0,0,1,3,'',5,6,0.0,4,0,0,1,1,0,0,0.5,0.5,0,0,1,1,1,1,0);
INSERT INTO store1cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,movable_to_inventory,is_fence) VALUES (5,'Field','','2,5,0,0','2,1',1.0,0.0,0,0,1,1,'',1,2,0.0,0,0,0,2,2,0,0,0.5,0.5,0,0,1,0,3,0,0);

CREATE TABLE store1cat4prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, animal_type INTEGER, animal_velocity INTEGER);
INSERT INTO store1cat4prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,animal_type,animal_velocity) VALUES (1,'Chicken','','2,10,0,0','2,2',1.0,0.0,0,0,1,1,'',1,3,0.0,1,0,0,1,1);
INSERT INTO store1cat4prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,animal_type,animal_velocity) VALUES (2,'Cow','','2,50,0,0','2,10',1.0,0.0,0,0,1,3,'',2,3,0.0,2,0,0,2,1);

CREATE TABLE store1cat5prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, growing_time INTEGER, speedup_cost TEXT, growing_xp INTEGER, harvest_frequency INTEGER, output TEXT, withered_operation TEXT, poly_points TEXT, tree_type INTEGER);
INSERT INTO store1cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,growing_time,speedup_cost,growing_xp,harvest_frequency,output,withered_operation,poly_points,tree_type) VALUES (1,'Apple Tree','','2,30,0,0','2,5',1.0,0.0,0,0,1,1,'',2,1,0.0,0,0,0,1,1,0,0,0.5,0.5,0,0,1,0,3,8,'1,1',1,3,'3,3,1,2','3,5,2','0,0|1,0|1,1|0,1',1);

CREATE TABLE store1cat6prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, total_slots INTEGER, available_slots INTEGER, operations TEXT, construction_time INTEGER, construction_speedup_cost TEXT, makers_type INTEGER, slots_info TEXT, max_count INTEGER, _boostUpDuration REAL, _boostUpPrice INTEGER, _boostUpFactor INTEGER, output_location TEXT);
INSERT INTO store1cat6prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,total_slots,available_slots,operations,construction_time,construction_speedup_cost,makers_type,slots_info,max_count,_boostUpDuration,_boostUpPrice,_boostUpFactor,output_location) VALUES (2,'Feed Mill','','2,20,0,0','2,5',1.0,0.0,0,0,1,1,'',5,5,0.0,0,0,0,2,2,0,0,0.5,0.5,1,0,1,0,1,6,2,'3,1,1,1|3,1,2,1',0,'1,1',1,'1,5,1|1,8,2|1,12,3|1,15,4',1,50.0,2,2,'1,0');
INSERT INTO store1cat6prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,total_slots,available_slots,operations,construction_time,construction_speedup_cost,makers_type,slots_info,max_count,_boostUpDuration,_boostUpPrice,_boostUpFactor,output_location) VALUES (1,'Bakery','','2,50,0,0','2,10',1.0,0.0,0,0,1,1,'',8,5,0.0,0,0,0,2,2,0,0,0.5,0.5,1,0,1,0,1,6,2,'3,1,3,1',0,'1,1',2,'1,5,1|1,8,2|1,12,3|1,15,4',1,50.0,2,2,'1,0');

CREATE TABLE store1cat7prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, animal_count INTEGER, animal_type INTEGER, is_fenced INTEGER, production_time INTEGER, speedup_cost TEXT, feed_info TEXT, path_points TEXT, production_xp INTEGER, output TEXT, content_size TEXT);
INSERT INTO store1cat7prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,animal_count,animal_type,is_fenced,production_time,speedup_cost,feed_info,path_points,production_xp,output,content_size) VALUES (1,'Chicken Coop','','2,20,0,0','2,5',1.0,0.0,0,0,1,1,'',2,4,0.0,0,0,0,3,3,0,0,0.5,0.5,1,0,1,0,1,3,1,1,6,'1,1','3,1,1,1','0,0|2,0|2,2|0,2',1,'3,4,2,1','3,3');
INSERT INTO store1cat7prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,animal_count,animal_type,is_fenced,production_time,speedup_cost,feed_info,path_points,production_xp,output,content_size) VALUES (2,'Cow Pasture','','2,50,0,0','2,10',1.0,0.0,0,0,1,3,'',3,4,0.0,0,0,0,4,4,0,0,0.5,0.5,1,0,1,0,1,3,2,1,10,'1,1','3,1,2,1','0,0|3,0|3,3|0,3',2,'3,4,1,1','4,4');

CREATE TABLE store1cat8prods (_id INTEGER, _name TEXT, _resource_info TEXT, type INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, content_width_ INTEGER, content_height_ INTEGER, operations TEXT, obstacle_type INTEGER, is_animatable INTEGER, poly_points TEXT);
INSERT INTO store1cat8prods (_id,_name,_resource_info,type,width,height,pos_x,pos_y,anchor_x,anchor_y,content_width_,content_height_,operations,obstacle_type,is_animatable,poly_points) VALUES (1,'Stone','',14,2,2,0,0,0.5,0.5,0,0,'3,5,1',1,0,'0,0|2,0|2,2|0,2');
INSERT INTO store1cat8prods (_id,_name,_resource_info,type,width,height,pos_x,pos_y,anchor_x,anchor_y,content_width_,content_height_,operations,obstacle_type,is_animatable,poly_points) VALUES (2,'Old Tree','',14,2,2,0,0,0.5,0.5,0,0,'3,5,2',0,0,'0,0|2,0|2,2|0,2');

CREATE TABLE store1cat11prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, initial_storage_capacity INTEGER, storage_upgrade_info TEXT);
INSERT INTO store1cat11prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,initial_storage_capacity,storage_upgrade_info) VALUES (1,'Barn','','','',1.0,0.0,0,0,1,1,'',0,8,0.0,0,0,0,3,3,0,0,0.5,0.5,0,0,1,0,1,50,'2,75,3_5_3,1,3_5_4,1,3_5_5,1,0|3,100,3_5_3,2,3_5_4,2,3_5_5,2,1');
INSERT INTO store1cat11prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,initial_storage_capacity,storage_upgrade_info) VALUES (2,'Silo','','','',1.0,0.0,0,0,1,1,'',0,9,0.0,0,0,0,2,2,0,0,0.5,0.5,0,0,1,0,1,50,'2,75,3_5_6,1,3_5_7,1,3_5_8,1,0|3,100,3_5_6,2,3_5_7,2,3_5_8,2,1');

CREATE TABLE store1cat12prods (_id INTEGER, _name TEXT, _resource_info TEXT, type INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, content_width_ INTEGER, content_height_ INTEGER, min_version INTEGER, unlock_info TEXT, unlock_level INTEGER, description TEXT, xp INTEGER);
INSERT INTO store1cat12prods (_id,_name,_resource_info,type,width,height,pos_x,pos_y,anchor_x,anchor_y,content_width_,content_height_,min_version,unlock_info,unlock_level,description,xp) VALUES (1,'North Field','',12,8,8,0,24,0.5,0.5,0,0,1,'3_5_9,1|3_5_10,1|3_5_11,1',2,'Expand your farm',10);

CREATE TABLE store1cat9prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, width INTEGER, height INTEGER, pos_x INTEGER, pos_y INTEGER, anchor_x REAL, anchor_y REAL, is_rotatable INTEGER, is_animatable INTEGER, is_movable INTEGER, is_deletable INTEGER, total_states INTEGER, animal_count INTEGER, animal_type INTEGER, is_fenced INTEGER, resting_area INTEGER, playing_area INTEGER, feed_info TEXT, feeding_bowl_info TEXT);
INSERT INTO store1cat9prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,width,height,pos_x,pos_y,anchor_x,anchor_y,is_rotatable,is_animatable,is_movable,is_deletable,total_states,animal_count,animal_type,is_fenced,resting_area,playing_area,feed_info,feeding_bowl_info) VALUES (1,'Dog House','','2,40,0,0','2,10',1.0,0.0,0,0,1,1,'',3,16,0.0,0,0,0,3,3,0,0,0.5,0.5,0,0,1,0,1,1,7,1,1,2,'3,1,1,1','{"x":2,"y":0}');

CREATE TABLE store1cat10prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, description_ TEXT, xp_ INTEGER, type_ INTEGER, price_rate_ REAL, display_order_ INTEGER, content_width_ INTEGER, content_height_ INTEGER, animal_type INTEGER, animal_sub_type INTEGER, energy_last_duration INTEGER, walking_speed REAL, running_speed REAL, min_action_loop INTEGER, max_action_loop INTEGER, high_energy_threshold REAL, low_energy_threshold REAL, min_distance INTEGER, action_table TEXT, purchase_ticket_cost TEXT, autonomy_states TEXT, xp_cooling_time INTEGER, xp_cooling_time_reward_xps INTEGER);
INSERT INTO store1cat10prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,description_,xp_,type_,price_rate_,display_order_,content_width_,content_height_,animal_type,animal_sub_type,energy_last_duration,walking_speed,running_speed,min_action_loop,max_action_loop,high_energy_threshold,low_energy_threshold,min_distance,action_table,purchase_ticket_cost,autonomy_states,xp_cooling_time,xp_cooling_time_reward_xps) VALUES (1,'Puppy','','','',1.0,0.0,0,0,1,1,'',5,17,0.0,0,0,0,7,1,30,1.0,2.0,1,3,70.0,30.0,1,'{"30":{"4":60,"3":40},"100":{"1":40,"2":30,"6":30}}','{"2_11_1":2,"2_11_2":1}','1|3|6',5,2);

-- French (K1): the columns the store queries read with the language suffix; names not translated here stay as in English.
ALTER TABLE stores ADD COLUMN _name_fr TEXT;
UPDATE stores SET _name_fr = _name;
ALTER TABLE store1cats ADD COLUMN _name_fr TEXT;
UPDATE store1cats SET _name_fr = _name;
ALTER TABLE store1cat1prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat1prods ADD COLUMN description__fr TEXT;
UPDATE store1cat1prods SET _name_fr = _name, description__fr = description_;
ALTER TABLE store1cat3prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat3prods ADD COLUMN description__fr TEXT;
UPDATE store1cat3prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat3prods SET _name_fr = 'Ferme' WHERE _id = 1;
UPDATE store1cat3prods SET _name_fr = 'Tableau des commandes' WHERE _id = 2;
ALTER TABLE store1cat2prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat2prods ADD COLUMN description__fr TEXT;
UPDATE store1cat2prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat2prods SET _name_fr = 'Pot de fleurs' WHERE _id = 1;
UPDATE store1cat2prods SET _name_fr = 'Banc' WHERE _id = 2;
UPDATE store1cat2prods SET _name_fr = 'Clôture en bois' WHERE _id = 3;
UPDATE store1cat2prods SET _name_fr = 'Statue' WHERE _id = 4;
UPDATE store1cat2prods SET _name_fr = 'Champ' WHERE _id = 5;
ALTER TABLE store1cat4prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat4prods ADD COLUMN description__fr TEXT;
UPDATE store1cat4prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat4prods SET _name_fr = 'Poule' WHERE _id = 1;
UPDATE store1cat4prods SET _name_fr = 'Vache' WHERE _id = 2;
ALTER TABLE store1cat5prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat5prods ADD COLUMN description__fr TEXT;
UPDATE store1cat5prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat5prods SET _name_fr = 'Pommier' WHERE _id = 1;
ALTER TABLE store1cat6prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat6prods ADD COLUMN description__fr TEXT;
UPDATE store1cat6prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat6prods SET _name_fr = 'Boulangerie' WHERE _id = 1;
UPDATE store1cat6prods SET _name_fr = 'Moulin à grains' WHERE _id = 2;
ALTER TABLE store1cat7prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat7prods ADD COLUMN description__fr TEXT;
UPDATE store1cat7prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat7prods SET _name_fr = 'Poulailler' WHERE _id = 1;
UPDATE store1cat7prods SET _name_fr = 'Pâturage' WHERE _id = 2;
ALTER TABLE store1cat8prods ADD COLUMN _name_fr TEXT;
UPDATE store1cat8prods SET _name_fr = _name;
UPDATE store1cat8prods SET _name_fr = 'Pierre' WHERE _id = 1;
UPDATE store1cat8prods SET _name_fr = 'Vieil arbre' WHERE _id = 2;
ALTER TABLE store1cat11prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat11prods ADD COLUMN description__fr TEXT;
UPDATE store1cat11prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat11prods SET _name_fr = 'Grange' WHERE _id = 1;
UPDATE store1cat11prods SET _name_fr = 'Silo' WHERE _id = 2;
ALTER TABLE store1cat12prods ADD COLUMN _name_fr TEXT;
UPDATE store1cat12prods SET _name_fr = _name;
UPDATE store1cat12prods SET _name_fr = 'Champ du nord' WHERE _id = 1;
ALTER TABLE store1cat9prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat9prods ADD COLUMN description__fr TEXT;
UPDATE store1cat9prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat9prods SET _name_fr = 'Niche' WHERE _id = 1;
ALTER TABLE store1cat10prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store1cat10prods ADD COLUMN description__fr TEXT;
UPDATE store1cat10prods SET _name_fr = _name, description__fr = description_;
UPDATE store1cat10prods SET _name_fr = 'Chiot' WHERE _id = 1;

COMMIT;
