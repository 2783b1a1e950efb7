CREATE TABLE Posts (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Content NVARCHAR(50) NOT NULL,
    ParentId INTEGER NOT NULL
);
INSERT INTO Posts (Content, ParentId) VALUES ('Welcome to the board', 0);
INSERT INTO Posts (Content, ParentId) VALUES ('Ask your questions here', 0);
INSERT INTO Posts (Content, ParentId) VALUES ('Thanks, glad to be here', 1);
