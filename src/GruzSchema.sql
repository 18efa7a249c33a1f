-- The database of GruzEntities: one table per entity class, created where missing, so a second
-- start changes nothing. Run by LanteLor.Connection.SchemaInitializer when the program first opens
-- the database.
CREATE TABLE IF NOT EXISTS AuthUser (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    SurName TEXT,
    Name TEXT,
    login TEXT,
    password TEXT,
    role INTEGER NOT NULL
);

CREATE TABLE IF NOT EXISTS Marshruts (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT,
    dalnost INTEGER,
    dni INTEGER,
    price INTEGER NOT NULL
);

CREATE TABLE IF NOT EXISTS Drivers (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    surname TEXT,
    name TEXT,
    patronymic TEXT,
    experience INTEGER
);

CREATE TABLE IF NOT EXISTS Orders (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    AuthUserId INTEGER NOT NULL REFERENCES AuthUser (id) ON DELETE CASCADE,
    email TEXT,
    marshrutId INTEGER NOT NULL REFERENCES Marshruts (id) ON DELETE CASCADE,
    weight INTEGER NOT NULL,
    carname TEXT,
    date DATETIME NOT NULL,
    sum INTEGER NOT NULL
);

-- OrderID has no foreign key: the order is deleted once it is sent to a driver.
CREATE TABLE IF NOT EXISTS Rabota (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    idmarshrut INTEGER NOT NULL REFERENCES Marshruts (id) ON DELETE CASCADE,
    iddriver INTEGER NOT NULL REFERENCES Drivers (id) ON DELETE CASCADE,
    userid INTEGER NOT NULL REFERENCES AuthUser (id) ON DELETE CASCADE,
    dateotrp DATETIME NOT NULL,
    datevozvrt DATETIME NOT NULL,
    summa INTEGER,
    OrderID INTEGER
);

CREATE TABLE IF NOT EXISTS HistoryOperation (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    user_id INTEGER NOT NULL REFERENCES AuthUser (id) ON DELETE CASCADE,
    create_at DATETIME NOT NULL,
    operation TEXT
);

CREATE TABLE IF NOT EXISTS Otchet (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    month TEXT,
    summa INTEGER
);

-- Registration makes only customers (role 1): the staff account (role 2). Its password is hashed
-- at its first login (AuthPage).
INSERT INTO AuthUser (SurName, Name, login, password, role)
SELECT 'Администратор', 'Админ', 'admin', 'admin', 2
WHERE NOT EXISTS (SELECT 1 FROM AuthUser WHERE login = 'admin');
