/*
 * Checks that EmployRepository looks names up from data it loaded earlier rather than from the
 * live table, and that it refreshes only on Reload. It also checks the sorted, duplicate-free
 * lists of working staff and departments.
 */
using Xunit;

namespace DentistRepository.Tests
{
    public class EmployRepositoryTests : DatabaseTest
    {
        [Fact]
        public void FindsNamesUntilReloadAndListsActiveStaffAndDepartments()
        {
            var db = new SQLHelper();
            db.ExecuteNonQuery("insert into Employ(Name,Worked) values('Wang',1),('Li',1),('Wang',1),('Zhao',0)");
            db.ExecuteNonQuery("insert into Dept(Name) values('Surgery'),('Children'),('Surgery')");
            var repository = new EmployRepository();
            Assert.Equal("Li", repository.Find(2));
            Assert.Equal("", repository.Find(99));
            db.ExecuteNonQuery("update Employ set Name='Liu' where ID=2");
            // The update is not seen yet, because Find still answers from the data it already
            // loaded; only Reload brings in "Liu".
            Assert.Equal("Li", repository.Find(2));
            repository.Reload();
            Assert.Equal("Liu", repository.Find(2));
            // Zhao has Worked=0 and is left out, and the two Wang rows give one name; the
            // departments are likewise deduplicated and sorted.
            Assert.Equal(new[] { "Liu", "Wang" }, repository.AllEmployeeNames());
            Assert.Equal(new[] { "Children", "Surgery" }, repository.AllDepartmentNames());
        }
    }
}
