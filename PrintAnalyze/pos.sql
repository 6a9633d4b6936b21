-- POS database of the kitchen print analysis (厨打分析): the tables and columns its queries name,
-- with sample rows of today. Loaded by PrintAnalyze/pos-db.sh.
CREATE DATABASE IF NOT EXISTS pos DEFAULT CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'app31'@'127.0.0.1' IDENTIFIED BY 'app31';
CREATE USER IF NOT EXISTS 'app31'@'localhost' IDENTIFIED BY 'app31';
GRANT ALL ON pos.* TO 'app31'@'127.0.0.1', 'app31'@'localhost';
USE pos;

CREATE TABLE IF NOT EXISTS pos_printer (code VARCHAR(10) PRIMARY KEY, descript VARCHAR(60), print_server VARCHAR(10), sta CHAR(1), kitchen VARCHAR(10));
CREATE TABLE IF NOT EXISTS pos_menu (menu VARCHAR(15) PRIMARY KEY, pccode VARCHAR(3), date0 DATETIME);
CREATE TABLE IF NOT EXISTS pos_hmenu LIKE pos_menu;
CREATE TABLE IF NOT EXISTS pos_dish (id INT, menu VARCHAR(15), inumber INT, tableno VARCHAR(20), code VARCHAR(20), name1 VARCHAR(50),
  plucode VARCHAR(10), sort VARCHAR(10), printid INT, number DECIMAL(10,2), unit VARCHAR(10), price DECIMAL(10,2), empno VARCHAR(10),
  kitchen VARCHAR(20), date0 DATETIME);
CREATE TABLE IF NOT EXISTS pos_hdish LIKE pos_dish;
CREATE TABLE IF NOT EXISTS pos_dishcard (menu VARCHAR(15), tableno VARCHAR(20), code VARCHAR(20), inumber INT, name1 VARCHAR(50),
  number DECIMAL(10,2), unit VARCHAR(10), price DECIMAL(10,2), changed1 CHAR(1), changed VARCHAR(30), times INT, pc_id VARCHAR(10),
  empno VARCHAR(10), printer1 VARCHAR(20), date DATETIME, pdate DATETIME);
CREATE TABLE IF NOT EXISTS pos_hdishcard LIKE pos_dishcard;
CREATE TABLE IF NOT EXISTS pos_plu (id INT PRIMARY KEY, flag8 CHAR(1), flag9 CHAR(1), flag10 CHAR(1));
CREATE TABLE IF NOT EXISTS pos_station (pc_id VARCHAR(10) PRIMARY KEY, tag CHAR(1), flag CHAR(1), flag1 CHAR(1), flag2 CHAR(1),
  set0 CHAR(1), set1 CHAR(1), set2 CHAR(1), printname VARCHAR(20), printname1 VARCHAR(20), printname2 VARCHAR(20));
CREATE TABLE IF NOT EXISTS pos_pccode (pccode VARCHAR(3) PRIMARY KEY, flag1 CHAR(1), flag2 CHAR(1), flag3 CHAR(1),
  printname1 VARCHAR(20), printname2 VARCHAR(20), printname3 VARCHAR(20));
CREATE TABLE IF NOT EXISTS pos_kitchen (code VARCHAR(10) PRIMARY KEY, printer1 VARCHAR(20), printer2 VARCHAR(20));
-- the ordinary kitchen ticket's printer of a dish (pos_plu.id): its kitchen column
CREATE OR REPLACE PROCEDURE p_cq_pos_get_printer(p_pccode VARCHAR(10), p_id INT, OUT p_printer VARCHAR(20))
  SET p_printer = (SELECT kitchen FROM pos_dish WHERE id = p_id UNION SELECT kitchen FROM pos_hdish WHERE id = p_id LIMIT 1);

DELETE FROM pos_printer;
DELETE FROM pos_menu;
DELETE FROM pos_hmenu;
DELETE FROM pos_dish;
DELETE FROM pos_hdish;
DELETE FROM pos_dishcard;
DELETE FROM pos_hdishcard;
DELETE FROM pos_plu;
DELETE FROM pos_station;
DELETE FROM pos_pccode;
DELETE FROM pos_kitchen;

INSERT INTO pos_printer VALUES ('001', '热菜', 'PS1', '0', 'K1'), ('002', '凉菜', 'PS1', '0', 'K1'), ('003', '面点', 'PS1', '0', 'K2'),
  ('004', '海鲜', 'PS1', '0', 'K2'), ('005', '饮品', 'PS1', '0', 'K2');
INSERT INTO pos_menu VALUES ('P261210001', '01', NOW()), ('P261210002', '01', NOW());
INSERT INTO pos_hmenu VALUES ('P261209001', '01', NOW() - INTERVAL 1 DAY);
INSERT INTO pos_dish VALUES
  (1, 'P261210001', 1, 'A01', '1001', '宫保鸡丁', '10', '01', 1001, 1, '份', 38, 'W01', '001', NOW()),
  (2, 'P261210001', 2, 'A01', '1002', '鱼香肉丝', '10', '01', 1002, 2, '份', 32, 'W01', '001', NOW()),
  (6, 'P261210001', 3, 'A01', '6001', '酸梅汤', '60', '06', 6001, 1, '杯', 12, 'W01', '005', NOW()),
  (3, 'P261210002', 1, 'B02', '2001', '拍黄瓜', '20', '02', 2001, 1, '份', 18, 'W02', '002', NOW()),
  (5, 'P261210002', 2, 'B02', '4001', '小笼包', '40', '04', 4001, 1, '笼', 22, 'W02', '003', NOW());
INSERT INTO pos_hdish VALUES (1, 'P261209001', 1, 'C03', '1001', '宫保鸡丁', '10', '01', 1009, 1, '份', 38, 'W01', '001', NOW() - INTERVAL 1 DAY);
-- changed1: the bill (F 普通分单, B 出菜口, G 清单总单, K 厨师长, H 合并打单, R 厨房消息); changed: the bill while waiting, 1..3 local, T printed
INSERT INTO pos_dishcard VALUES
  ('P261210001', 'A01', '1001', 1, '宫保鸡丁', 1, '份', 38, 'F', 'F', 0, '2.02', 'W01', '001', NOW() - INTERVAL 1 MINUTE, NULL),
  ('P261210001', 'A01', '1002', 2, '鱼香肉丝', 2, '份', 32, 'F', 'F', 0, '2.02', 'W01', '001', NOW(), NULL),
  ('P261210001', 'A01', '6001', 3, '酸梅汤', 1, '杯', 12, 'F', 'F', 0, '2.02', 'W01', '005', NOW(), NULL),
  ('P261210001', 'A01', '1001', 1, '宫保鸡丁', 1, '份', 38, 'B', '1', 1, '2.02', 'W01', '002', NOW(), NOW()),
  ('P261210001', 'A01', '1002', 2, '鱼香肉丝', 2, '份', 32, 'K', 'K', 0, '2.02', 'W01', '003', NOW(), NULL),
  ('P261210001', 'A01', '1001', 1, '宫保鸡丁', 1, '份', 38, 'H', 'H', 0, '2.02', 'W01', '001', NOW(), NULL),
  ('P261210001', 'A01', '1001', 1, '宫保鸡丁', 1, '份', 38, 'R', 'R', 0, '2.02', 'W01', '001', NOW(), NULL),
  ('P261210001', 'A01', '1002', 2, '鱼香肉丝', 2, '份', 32, 'F', 'T', 1, '2.02', 'W01', '001', NOW(), NOW()),
  ('P261210002', 'B02', '2001', 1, '拍黄瓜', 1, '份', 18, 'G', 'G', 0, '2.02', 'W02', '002', NOW(), NULL),
  ('P261210002', 'B02', '4001', 2, '小笼包', 1, '笼', 22, 'F', 'F', 0, '2.02', 'W02', '003', NOW(), NULL);
INSERT INTO pos_hdishcard VALUES ('P261209001', 'C03', '1001', 1, '宫保鸡丁', 1, '份', 38, 'F', 'F', 0, '2.02', 'W01', '001', NOW() - INTERVAL 1 DAY, NULL);
INSERT INTO pos_plu VALUES (1, 'T', 'F', 'T'), (2, 'F', 'T', 'F'), (3, 'T', 'T', 'F'), (5, 'F', 'F', 'T'), (6, 'F', 'F', 'F');
INSERT INTO pos_station VALUES ('2.02', 'T', 'T', 'T', 'F', '1', '1', '0', '001', '002', '003');
INSERT INTO pos_pccode VALUES ('01', 'T', 'T', 'F', '002', '003', '004');
INSERT INTO pos_kitchen VALUES ('K1', '002', '003'), ('K2', '004', '005');
