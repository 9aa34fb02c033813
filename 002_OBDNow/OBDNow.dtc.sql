-- Source of the app's trouble-code database Resources/raw/OBDNow.db (OBDRepository copies it to the Personal folder
-- as OBDNow.db and reads rowid, DTC_CODE, DESCRIPTION of table dtc). Generic SAE J2012 descriptions of the codes the
-- example car and the test cars carry. Rebuild after a change (from 002_OBDNow/):
--   rm -f Resources/raw/OBDNow.db && sqlite3 Resources/raw/OBDNow.db < OBDNow.dtc.sql
CREATE TABLE dtc (DTC_CODE TEXT, DESCRIPTION TEXT);
INSERT INTO dtc VALUES ('P0133', 'O2 Sensor Circuit Slow Response (Bank 1 Sensor 1)');
INSERT INTO dtc VALUES ('P0171', 'System Too Lean (Bank 1)');
INSERT INTO dtc VALUES ('P0300', 'Random/Multiple Cylinder Misfire Detected');
INSERT INTO dtc VALUES ('P0420', 'Catalyst System Efficiency Below Threshold (Bank 1)');
INSERT INTO dtc VALUES ('U0100', 'Lost Communication With ECM/PCM "A"');
