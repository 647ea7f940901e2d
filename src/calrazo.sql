-- Schema read by Program.Main and conexion.cs: database calrazo, the invoice requests with their
-- purchase-order PDF, and the root login written in conexion.crearConexion.
CREATE DATABASE IF NOT EXISTS calrazo;
USE calrazo;
CREATE TABLE IF NOT EXISTS solicitudes_facturas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    f_orden_compra LONGBLOB NULL
);
ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('<db-password>');
