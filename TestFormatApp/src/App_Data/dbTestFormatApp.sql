CREATE TABLE tblEmployeeDetails (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Firstname nvarchar(50),
    Lastname nvarchar(50),
    post nvarchar(50),
    Description nvarchar(2000)
)
GO
CREATE PROCEDURE InsertEmployee
    @Firstname nvarchar(50),
    @Lastname nvarchar(50),
    @post nvarchar(50),
    @Description nvarchar(2000)
AS
INSERT INTO tblEmployeeDetails (Firstname, Lastname, post, Description)
VALUES (@Firstname, @Lastname, @post, @Description)
GO
CREATE PROCEDURE UpdateEmployee
    @ID int,
    @Firstname nvarchar(50),
    @Lastname nvarchar(50),
    @post nvarchar(50),
    @Description nvarchar(2000)
AS
UPDATE tblEmployeeDetails
SET Firstname = @Firstname, Lastname = @Lastname, post = @post, Description = @Description
WHERE ID = @ID
GO
