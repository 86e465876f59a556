BEGIN TRANSACTION;
CREATE TABLE stores (_id INTEGER, _name TEXT, _resource_info TEXT);
INSERT INTO stores (_id,_name,_resource_info) VALUES (3,'Goods','');

CREATE TABLE store3cats (_id INTEGER, _name TEXT, _resource_info TEXT, _is_simple_item INTEGER);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (1,'Products','',0);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (2,'Crops','',0);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (3,'Fruits','',0);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (4,'Animal Goods','',0);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (5,'Tools','',0);
INSERT INTO store3cats (_id,_name,_resource_info,_is_simple_item) VALUES (6,'Special Goods','',0);

CREATE TABLE store3cat1prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, storage_type_ INTEGER, sell_price_type_ INTEGER, sell_price_range_ TEXT, sell_price_count_factor_ INTEGER, description_ TEXT, completion_xp_ INTEGER, processing_time INTEGER, speedup_cost TEXT, output_count INTEGER, order_reward_xp_ INTEGER, order_reward_coins_ INTEGER, train_order_car_type_ INTEGER, train_order_group_ TEXT, input TEXT, parent_key TEXT);
INSERT INTO store3cat1prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_,input,parent_key) VALUES (1,'Chicken Feed','','1,1,0,0','2,3',1.0,0.0,0,0,1,1,0,2,'2,3,4',1,'',1,5,'1,1',3,1,4,3,'A','3,2,1,1|3,2,2,1','1_6_2');
INSERT INTO store3cat1prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_,input,parent_key) VALUES (2,'Cow Feed','','1,1,0,0','2,5',1.0,0.0,0,0,1,1,0,2,'4,5,6',1,'',1,6,'1,1',3,2,6,3,'B','3,2,2,2','1_6_2');
INSERT INTO store3cat1prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_,input,parent_key) VALUES (3,'Bread','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',3,8,'1,1',1,4,15,3,'C','3,2,1,3','1_6_1');

CREATE TABLE store3cat2prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, storage_type_ INTEGER, sell_price_type_ INTEGER, sell_price_range_ TEXT, sell_price_count_factor_ INTEGER, description_ TEXT, completion_xp_ INTEGER, processing_time INTEGER, speedup_cost TEXT, output_count INTEGER, order_reward_xp_ INTEGER, order_reward_coins_ INTEGER, train_order_car_type_ INTEGER, train_order_group_ TEXT, total_states INTEGER);
INSERT INTO store3cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_,total_states) VALUES (1,'Wheat','','1,1,0,0','2,1',1.0,0.0,0,0,1,1,1,2,'1,1,2',1,'',1,5,'1,1',2,1,2,2,'A',3);
INSERT INTO store3cat2prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_,total_states) VALUES (2,'Corn','','1,1,0,0','2,2',1.0,0.0,0,0,1,2,1,2,'1,2,3',1,'',1,8,'1,1',2,1,3,2,'B',3);

CREATE TABLE store3cat3prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, storage_type_ INTEGER, sell_price_type_ INTEGER, sell_price_range_ TEXT, sell_price_count_factor_ INTEGER, description_ TEXT, completion_xp_ INTEGER, processing_time INTEGER, order_reward_xp_ INTEGER, order_reward_coins_ INTEGER, train_order_car_type_ INTEGER, train_order_group_ TEXT);
INSERT INTO store3cat3prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_) VALUES (1,'Apple','','1,1,0,0','2,4',1.0,0.0,0,0,1,1,1,2,'3,4,5',1,'',1,3,2,6,2,'C');
INSERT INTO store3cat3prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_) VALUES (2,'Cherry','','1,1,0,0','2,5',1.0,0.0,0,0,1,2,1,2,'3,4,5',1,'',1,4,2,7,2,'C');

CREATE TABLE store3cat4prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, storage_type_ INTEGER, sell_price_type_ INTEGER, sell_price_range_ TEXT, sell_price_count_factor_ INTEGER, description_ TEXT, completion_xp_ INTEGER, processing_time INTEGER, order_reward_xp_ INTEGER, order_reward_coins_ INTEGER, train_order_car_type_ INTEGER, train_order_group_ TEXT);
INSERT INTO store3cat4prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_) VALUES (2,'Egg','','1,1,0,0','2,5',1.0,0.0,0,0,1,1,0,2,'4,5,6',1,'',1,6,2,8,1,'A');
INSERT INTO store3cat4prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,processing_time,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_) VALUES (1,'Milk','','1,2,0,0','2,8',1.0,0.0,0,0,1,1,0,2,'6,8,10',1,'',2,10,3,12,1,'B');

CREATE TABLE store3cat5prods (_id INTEGER, _name TEXT, _resource_info TEXT, _buy_buckets TEXT, _sell_buckets TEXT, _min_version REAL, _max_version REAL, _visible_to INTEGER, _is_new INTEGER, _is_active INTEGER, _visible_from_level INTEGER, storage_type_ INTEGER, sell_price_type_ INTEGER, sell_price_range_ TEXT, sell_price_count_factor_ INTEGER, description_ TEXT, completion_xp_ INTEGER, type INTEGER);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (1,'Dynamite','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (2,'Axe','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (3,'Bolt','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (4,'Plank','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (5,'Duct Tape','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (6,'Nail','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (7,'Screw','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (8,'Wood Panel','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (9,'Land Deed','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (10,'Mallet','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);
INSERT INTO store3cat5prods (_id,_name,_resource_info,_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level,storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_,description_,completion_xp_,type) VALUES (11,'Marker Stake','','1,2,0,0','2,10',1.0,0.0,0,0,1,1,0,2,'8,10,12',1,'',0,0);

-- French (K1): the columns the store queries read with the language suffix; names not translated here stay as in English.
ALTER TABLE stores ADD COLUMN _name_fr TEXT;
UPDATE stores SET _name_fr = _name;
ALTER TABLE store3cats ADD COLUMN _name_fr TEXT;
UPDATE store3cats SET _name_fr = _name;
ALTER TABLE store3cat1prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store3cat1prods ADD COLUMN description__fr TEXT;
UPDATE store3cat1prods SET _name_fr = _name, description__fr = description_;
UPDATE store3cat1prods SET _name_fr = 'Nourriture pour poules' WHERE _id = 1;
UPDATE store3cat1prods SET _name_fr = 'Nourriture pour vaches' WHERE _id = 2;
UPDATE store3cat1prods SET _name_fr = 'Pain' WHERE _id = 3;
ALTER TABLE store3cat2prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store3cat2prods ADD COLUMN description__fr TEXT;
UPDATE store3cat2prods SET _name_fr = _name, description__fr = description_;
UPDATE store3cat2prods SET _name_fr = 'Blé' WHERE _id = 1;
UPDATE store3cat2prods SET _name_fr = 'Maïs' WHERE _id = 2;
ALTER TABLE store3cat3prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store3cat3prods ADD COLUMN description__fr TEXT;
UPDATE store3cat3prods SET _name_fr = _name, description__fr = description_;
UPDATE store3cat3prods SET _name_fr = 'Pomme' WHERE _id = 1;
ALTER TABLE store3cat4prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store3cat4prods ADD COLUMN description__fr TEXT;
UPDATE store3cat4prods SET _name_fr = _name, description__fr = description_;
UPDATE store3cat4prods SET _name_fr = 'Lait' WHERE _id = 1;
UPDATE store3cat4prods SET _name_fr = 'Œuf' WHERE _id = 2;
ALTER TABLE store3cat5prods ADD COLUMN _name_fr TEXT;
ALTER TABLE store3cat5prods ADD COLUMN description__fr TEXT;
UPDATE store3cat5prods SET _name_fr = _name, description__fr = description_;
UPDATE store3cat5prods SET _name_fr = 'Dynamite' WHERE _id = 1;
UPDATE store3cat5prods SET _name_fr = 'Hache' WHERE _id = 2;
UPDATE store3cat5prods SET _name_fr = 'Boulon' WHERE _id = 3;
UPDATE store3cat5prods SET _name_fr = 'Planche' WHERE _id = 4;
UPDATE store3cat5prods SET _name_fr = 'Ruban adhésif' WHERE _id = 5;
UPDATE store3cat5prods SET _name_fr = 'Clou' WHERE _id = 6;
UPDATE store3cat5prods SET _name_fr = 'Vis' WHERE _id = 7;
UPDATE store3cat5prods SET _name_fr = 'Panneau de bois' WHERE _id = 8;
UPDATE store3cat5prods SET _name_fr = 'Titre de propriété' WHERE _id = 9;
UPDATE store3cat5prods SET _name_fr = 'Maillet' WHERE _id = 10;
UPDATE store3cat5prods SET _name_fr = 'Piquet' WHERE _id = 11;

COMMIT;
