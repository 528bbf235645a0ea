-- The site's database: the tables of Mono's SQLite membership and role providers, the Lecturer
-- records, and the first administrator (user admin, initial password in README.md).
CREATE TABLE Users (
    pId UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    Username TEXT NOT NULL,
    ApplicationName TEXT NOT NULL,
    Email TEXT,
    Comment TEXT,
    Password TEXT NOT NULL,
    PasswordQuestion TEXT,
    PasswordAnswer TEXT,
    IsApproved BOOLEAN,
    LastActivityDate DATETIME,
    LastLoginDate DATETIME,
    LastPasswordChangedDate DATETIME,
    CreationDate DATETIME,
    IsOnLine BOOLEAN,
    IsLockedOut BOOLEAN,
    LastLockedOutDate DATETIME,
    FailedPasswordAttemptCount INTEGER,
    FailedPasswordAttemptWindowStart DATETIME,
    FailedPasswordAnswerAttemptCount INTEGER,
    FailedPasswordAnswerAttemptWindowStart DATETIME
);
CREATE TABLE Roles (
    Rolename TEXT NOT NULL,
    ApplicationName TEXT NOT NULL
);
CREATE TABLE UsersInRoles (
    Username TEXT NOT NULL,
    Rolename TEXT NOT NULL,
    ApplicationName TEXT NOT NULL
);
CREATE TABLE Lecturer (
    UserId UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    NIDN TEXT,
    FirstName TEXT,
    LastName TEXT,
    Phone TEXT,
    Address TEXT
);

INSERT INTO Roles VALUES ('Administrator', '/'), ('Lecturer', '/');
INSERT INTO Users (pId, Username, ApplicationName, Email, Password, IsApproved, LastActivityDate,
    LastLoginDate, LastPasswordChangedDate, CreationDate, IsOnLine, IsLockedOut, LastLockedOutDate,
    FailedPasswordAttemptCount, FailedPasswordAttemptWindowStart, FailedPasswordAnswerAttemptCount,
    FailedPasswordAnswerAttemptWindowStart)
VALUES (X'5D1E6B3A0C7F4E2B9A8D11C2E3F40516', 'admin', '/', 'admin@localhost', '6m2g4JYI8Q2RK0lKN6ydrpqnms8=', 1,
    '2026-08-01 00:00:00', '2026-08-01 00:00:00', '2026-08-01 00:00:00', '2026-08-01 00:00:00', 0, 0,
    '1754-01-01 00:00:00', 0, '1754-01-01 00:00:00', 0, '1754-01-01 00:00:00');
INSERT INTO UsersInRoles VALUES ('admin', 'Administrator', '/');
