-- Schema of the database eveo (createdb eveo, then psql -d eveo -f eveo.sql).
CREATE TABLE cidade
(
  cidade_id integer PRIMARY KEY,
  cidade varchar(100)
);

-- No foreign key on cidade_id: a client may name a city that has no row.
CREATE TABLE cliente
(
  codigo integer PRIMARY KEY,
  logradouro varchar(100),
  complemento varchar(100),
  numero varchar(20),
  bairro varchar(100),
  cidade_id integer,
  telefone varchar(30),
  observacao text
);
