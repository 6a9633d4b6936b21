-- POS database of the kitchen print analysis (厨打分析): the tables and columns its queries name,
-- with sample rows of today. Loaded by 004_PrintAnalyze/pos-db.sh.
CREATE DATABASE IF NOT EXISTS pos DEFAULT CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'app31'@'127.0.0.1' IDENTIFIED BY 'app31';
CREATE USER IF NOT EXISTS 'app31'@'localhost' IDENTIFIED BY 'app31';
GRANT ALL ON pos.* TO 'app31'@'127.0.0.1', 'app31'@'localhost';
USE pos;

CREATE TABLE IF NOT EXISTS pos_printer (code VARCHAR(10) PRIMARY KEY, descript VARCHAR(60), print_server VARCHAR(10), sta CHAR(1));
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

DELETE FROM pos_printer;
DELETE FROM pos_menu;
DELETE FROM pos_hmenu;
DELETE FROM pos_dish;
DELETE FROM pos_hdish;
DELETE FROM pos_dishcard;
DELETE FROM pos_hdishcard;

INSERT INTO pos_printer VALUES ('001', '热菜', 'PS1', '0'), ('002', '凉菜', 'PS1', '0'), ('003', '面点', 'PS1', '0'),
  ('004', '海鲜', 'PS1', '0'), ('005', '饮品', 'PS1', '0');
INSERT INTO pos_menu VALUES ('P261210001', '01', NOW()), ('P261210002', '01', NOW());
INSERT INTO pos_hmenu VALUES ('P261209001', '01', NOW() - INTERVAL 1 DAY);
INSERT INTO pos_dish VALUES
  (1, 'P261210001', 1, 'A01', '1001', '宫保鸡丁', '10', '01', 1001, 1, '份', 38, 'W01', '001', NOW()),
  (2, 'P261210001', 2, 'A01', '1002', '鱼香肉丝', '10', '01', 1002, 2, '份', 32, 'W01', '001', NOW()),
  (3, 'P261210002', 1, 'B02', '2001', '拍黄瓜', '20', '02', 2001, 1, '份', 18, 'W02', '002', NOW());
INSERT INTO pos_hdish VALUES (4, 'P261209001', 1, 'C03', '1001', '宫保鸡丁', '10', '01', 1009, 1, '份', 38, 'W01', '001', NOW() - INTERVAL 1 DAY);
INSERT INTO pos_dishcard VALUES
  ('P261210001', 'A01', '1001', 1, '宫保鸡丁', 1, '份', 38, 'F', 'T', 1, '2.02', 'W01', '001', NOW(), NOW()),
  ('P261210001', 'A01', '1002', 2, '鱼香肉丝', 2, '份', 32, 'F', 'F', 0, '2.02', 'W01', '001', NOW(), NULL),
  ('P261210002', 'B02', '2001', 1, '拍黄瓜', 1, '份', 18, 'G', 'T', 1, '2.02', 'W02', '002', NOW(), NOW());
INSERT INTO pos_hdishcard VALUES ('P261209001', 'C03', '1001', 1, '宫保鸡丁', 1, '份', 38, 'F', 'T', 1, '2.02', 'W01', '001', NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 1 DAY);
