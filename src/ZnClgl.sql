-- ZnClgl 前台管理：库结构与演示数据
DROP DATABASE IF EXISTS zncl;
CREATE DATABASE zncl CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'zncl'@'%' IDENTIFIED BY 'zncl';
CREATE USER IF NOT EXISTS 'zncl'@'localhost' IDENTIFIED BY 'zncl';
GRANT ALL ON zncl.* TO 'zncl'@'%';
GRANT ALL ON zncl.* TO 'zncl'@'localhost';
USE zncl;
SET NAMES utf8mb4;

CREATE TABLE PM_XTCZY (Id INT AUTO_INCREMENT PRIMARY KEY, mszdm VARCHAR(2), czymc VARCHAR(20), mm VARCHAR(80), zt CHAR(1) DEFAULT '1', px INT DEFAULT 0, qx VARCHAR(500) DEFAULT '');
CREATE TABLE Sy_List (Id INT AUTO_INCREMENT PRIMARY KEY, BId INT, Sbmc VARCHAR(1000) DEFAULT '', EJXH VARCHAR(50), EJBM VARCHAR(500) DEFAULT '');
CREATE TABLE ZnClArea (BId INT AUTO_INCREMENT PRIMARY KEY, LbMc VARCHAR(20), JBMC VARCHAR(20), fjjg DECIMAL(10,2) DEFAULT 0, sybzfz VARCHAR(20) DEFAULT '', sybzzl VARCHAR(20) DEFAULT '', sybzfz2 VARCHAR(20) DEFAULT '', DjcYh VARCHAR(20) DEFAULT '');
CREATE TABLE ZnClTable (BId INT AUTO_INCREMENT PRIMARY KEY, LbId INT, mc VARCHAR(20), HYid VARCHAR(20), JfDjc INT DEFAULT 1, yyzt CHAR(1) DEFAULT '0', px INT DEFAULT 0);
CREATE TABLE ZnClFjf (BId INT AUTO_INCREMENT PRIMARY KEY, LbBh VARCHAR(20), LbMc VARCHAR(20), FjmxLx VARCHAR(20), FpSj INT DEFAULT 0, Jjr VARCHAR(40) DEFAULT '', Fum VARCHAR(40) DEFAULT '', Em VARCHAR(40) DEFAULT '', Sm VARCHAR(40) DEFAULT '', Fjfkj VARCHAR(20) DEFAULT '15,0,0', Scsx TINYINT(1) DEFAULT 0, Scsxj DECIMAL(10,2) DEFAULT 0, Zhecd TINYINT(1) DEFAULT 0, Zhjm TINYINT(1) DEFAULT 0, px INT DEFAULT 0);
CREATE TABLE ZnClZdhb (BId INT AUTO_INCREMENT PRIMARY KEY, zxmc VARCHAR(20), ymmc VARCHAR(20));
CREATE TABLE ZnClYdjl (Id INT AUTO_INCREMENT PRIMARY KEY, mc VARCHAR(20), xm VARCHAR(20) DEFAULT '', sj VARCHAR(20) DEFAULT '', ddsj DATETIME, ldys INT DEFAULT 1, bz VARCHAR(20) DEFAULT '');
CREATE TABLE Cl_Hyzdzb (Id INT AUTO_INCREMENT PRIMARY KEY, mc VARCHAR(20), ZdZt VARCHAR(10), HYid VARCHAR(20), JfDjc INT, FjmxLx VARCHAR(20), fjjg DECIMAL(10,2) DEFAULT 0, Djc INT DEFAULT 1, Syse VARCHAR(20), Hysh VARCHAR(20), lrrq DATETIME, KssjTime DATETIME, yfcje DECIMAL(10,2) DEFAULT 0, ClZdrs INT DEFAULT 1, ClZdje DECIMAL(10,2) DEFAULT 0, czy VARCHAR(2), fwy VARCHAR(20) DEFAULT '');
CREATE TABLE Cl_Hyzdmx (BId INT AUTO_INCREMENT PRIMARY KEY, mc VARCHAR(20), Hysh VARCHAR(20), LsId INT DEFAULT 0, spmc VARCHAR(40) DEFAULT '', Flid VARCHAR(20), bsl DECIMAL(10,2) DEFAULT 0, Ysj DECIMAL(10,2) DEFAULT 0, xsbz DECIMAL(10,2) DEFAULT 1, jjcb DECIMAL(10,2) DEFAULT 0, Yfje DECIMAL(10,2) DEFAULT 0, zhe DECIMAL(10,2) DEFAULT 0, Ssje DECIMAL(10,2) DEFAULT 0, chb DECIMAL(10,2) DEFAULT 0, jfdjc INT, lrrq DATETIME, czy VARCHAR(2), xh INT DEFAULT 0, ClMxBh VARCHAR(20) DEFAULT '', KssjTime DATETIME, CzBz TINYINT(1) DEFAULT 0);
CREATE TABLE ZnClJzjl (Id INT AUTO_INCREMENT PRIMARY KEY, Hysh VARCHAR(20), mc VARCHAR(100), je DECIMAL(10,2), ssje DECIMAL(10,2), czy VARCHAR(2), jzsj DATETIME, ckmc VARCHAR(20) DEFAULT '');
CREATE TABLE ZnClJb (Id INT AUTO_INCREMENT PRIMARY KEY, czy VARCHAR(2), kssj DATETIME, jssj DATETIME, bs INT, je DECIMAL(10,2));
CREATE TABLE Jc_Ypxxb (LsId INT AUTO_INCREMENT PRIMARY KEY, spmc VARCHAR(40), dw VARCHAR(10) DEFAULT '', lsj DECIMAL(10,2) DEFAULT 0, jjcb DECIMAL(10,2) DEFAULT 0, Flid VARCHAR(20) DEFAULT '', ckmc VARCHAR(20) DEFAULT '', qtxs TINYINT(1) DEFAULT 1);
CREATE TABLE ZnHyxx (Id INT AUTO_INCREMENT PRIMARY KEY, kh VARCHAR(20), xm VARCHAR(20), dh VARCHAR(20) DEFAULT '', zk DECIMAL(4,2) DEFAULT 1, ye DECIMAL(10,2) DEFAULT 0);
CREATE TABLE ZnCwzz (Id INT AUTO_INCREMENT PRIMARY KEY, rq DATE, xm VARCHAR(40), sr DECIMAL(10,2) DEFAULT 0, zc DECIMAL(10,2) DEFAULT 0, bz VARCHAR(100) DEFAULT '');

INSERT INTO PM_XTCZY (mszdm, czymc, mm, px, qx) VALUES
('01', '管理员', 'I1UZA3B3yKOxjz7YSezVAg==:ucxRnMq0fj2KskEQsqfjbWXCtbWTyxz1yjWwi7yLvdI=', 1, '顾客开单,增加消费,宾客结账,吧台销售,预订管理,会员管理,营业查询,商品管理,财务管理,系统设置,前台交班,宾客预订,修改登记,更换餐台,餐台状态,合并账单,打印清单,取消开单'),
('02', '收银员', '1AAbuwDfmjb+qQwvHKtCRA==:nza9daTzWk7Eb5R1X0n70Mz8+xvAerQyQaCenCetQ74=', 2, '顾客开单,增加消费,宾客结账,吧台销售,预订管理,会员管理,营业查询,前台交班,宾客预订,修改登记,更换餐台,餐台状态,合并账单,打印清单');
INSERT INTO Sy_List (BId, Sbmc, EJXH, EJBM) VALUES (0, '欢迎光临', 'Czy_01_syyhsj', ''),
(1, '节假日', 'sybzfz', CONCAT('1,', CURDATE() - INTERVAL 1 DAY, ';2,2027-01-01')), (2, '星期', 'sybzzl', '星期六,星期日|星期五');
INSERT INTO ZnClArea (LbMc, JBMC, fjjg, sybzfz, sybzzl, DjcYh) VALUES ('大厅', '大厅价', 0, '', '', 'T1'), ('包房', '包房价', 20, 'T3', 'T3', 'T2'), ('茶室', '茶室价', 10, '', '', '');
INSERT INTO ZnClFjf (LbBh, LbMc, FjmxLx, FpSj, Jjr, Fum, Em, Fjfkj, Scsx, Scsxj, Zhecd, Zhjm, px) VALUES
('T1', '散台计时', '散台', 0, '00:00,07:59,1,10', '07:00,17:59,1,15', '17:00,23:59,1,20', '15,0,0', 0, 0, 0, 0, 1),
('T2', '包房计时', '包房', 10, '00:00,07:59,1,30', '07:00,17:59,1,40', '17:00,23:59,1,50', '15,0,0', 1, 200, 1, 0, 2),
('T3', '节假日包房', '包房', 0, '00:00,07:59,1,60', '07:00,17:59,1,60', '17:00,23:59,1,60', '20,1,0', 0, 0, 0, 1, 3);
INSERT INTO ZnClTable (LbId, mc, HYid, yyzt, px) VALUES (1, 'A01', '大厅价', '0', 1), (1, 'A02', '大厅价', '1', 2), (1, 'A03', '大厅价', '8', 3),
(2, 'B01', '包房价', '0', 1), (2, 'B02', '包房价', '0', 2), (2, 'B03', '包房价', '7', 3), (3, 'C01', '茶室价', '0', 1), (3, 'C02', '茶室价', '0', 2);
INSERT INTO ZnClYdjl (mc, xm, sj, ddsj, ldys) VALUES ('B02', '张先生', '13800000000', NOW() + INTERVAL 1 DAY, 1), ('C02', '李女士', '13900000000', NOW() - INTERVAL 5 DAY, 1);
INSERT INTO Cl_Hyzdzb (mc, ZdZt, HYid, JfDjc, FjmxLx, fjjg, Syse, Hysh, lrrq, KssjTime, ClZdrs, ClZdje, czy, fwy) VALUES
('A02', '占用中', '大厅价', 1, 'T1', 0, 'T1', 'HY0001', NOW() - INTERVAL 1 HOUR, NOW() - INTERVAL 1 HOUR, 2, 38, '01', '01');
INSERT INTO Cl_Hyzdmx (mc, Hysh, LsId, spmc, Flid, bsl, Ysj, Yfje, Ssje, jfdjc, lrrq, czy, ClMxBh, KssjTime) VALUES
('A02', 'HY0001', 1, '龙井', '茶水', 1, 38, 38, 38, 1, NOW() - INTERVAL 1 HOUR, '01', '', NULL),
('A02', 'HY0001', 0, '', 'carg', 1, 0, 0, 0, 1, NOW() - INTERVAL 1 HOUR, '01', '1', NOW() - INTERVAL 1 HOUR);
INSERT INTO Jc_Ypxxb (spmc, dw, lsj, jjcb, Flid, ckmc) VALUES ('龙井', '壶', 38, 10, '茶水', '前台仓'), ('铁观音', '壶', 48, 12, '茶水', '前台仓'),
('瓜子', '碟', 8, 2, '小吃', '前台仓'), ('啤酒', '瓶', 10, 4, '酒水', '前台仓');
INSERT INTO ZnHyxx (kh, xm, dh, zk, ye) VALUES ('V001', '王会员', '13700000000', 0.9, 500);
INSERT INTO ZnCwzz (rq, xm, sr, zc, bz) VALUES (CURDATE(), '备用金', 500, 0, '开业');
