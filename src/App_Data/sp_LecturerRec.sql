-- sp_LecturerRec(@FirstName, @pg, @pgSize): page @pg (from 0) of the lecturers whose first name starts
-- with @FirstName ('' for all), @pgSize rows, then the count of all of them.
SELECT Username, NIDN, FirstName, LastName FROM Lecturer JOIN Users ON pId = UserId
WHERE FirstName LIKE @FirstName || '%' ORDER BY FirstName, Username LIMIT @pgSize OFFSET @pg * @pgSize;
SELECT COUNT(*) FROM Lecturer JOIN Users ON pId = UserId WHERE FirstName LIKE @FirstName || '%';
