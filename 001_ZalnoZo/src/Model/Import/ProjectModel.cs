/*
 * Read-only project record for import, built from the current OleDbDataReader row through
 * ImportHelper. Values are fixed at construction and exposed through getters, and Display builds a
 * list label from the name and project number.
 */
using System;
using System.Data.OleDb;

namespace ZalnoZo.Model.Import
{
    class ProjectModel
    {
        private readonly int customer;
        private readonly string id;
        private readonly string name;
        private readonly string area;
        private readonly string specialist;
        private readonly string street;
        private readonly string zipCode;
        private readonly string city;
        private readonly string phone;
        private readonly int projectId;

        public ProjectModel(OleDbDataReader reader)
        {
            double kunr = ImportHelper.GetDouble(reader, "KUNR");
            // KUNR arrives as a double, and Convert.ToInt32 rounds it to the nearest integer with
            // ties to even, e.g. 12.5 becomes 12 and 13.5 becomes 14; values outside the int range
            // throw OverflowException.
            customer = Convert.ToInt32(kunr);
            id = ImportHelper.GetString(reader, "PROJNR");
            name = ImportHelper.GetString(reader, "NAME");
            area = ImportHelper.GetString(reader, "AREA");
            specialist = ImportHelper.GetString(reader, "SPECIALIST");
            street = ImportHelper.GetString(reader, "STREET");
            zipCode = ImportHelper.GetString(reader, "POSTCODEOFCITY");
            city = ImportHelper.GetString(reader, "CITY");
            phone = ImportHelper.GetString(reader, "PHONENO");
            int projId = ImportHelper.GetInteger(reader, "ProjID");
            projectId = projId;
        }

        #region Properties

        public string Display
        {
            get
            {
                // Name with the project number in parentheses, e.g. name "Neubau" and id "P7" give
                // "Neubau(P7)"; an empty or null name shows only the id.
                return string.IsNullOrEmpty(name)
                    ? id
                    : string.Format("{0}({1})", name, id);
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        public int KndId
        {
            // Returns the integer converted from the KUNR column.
            get { return customer; }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Area
        {
            get
            {
                return area;
            }
        }

        public string Specialist
        {
            get
            {
                return specialist;
            }
        }

        public string Street
        {
            get
            {
                return street;
            }
        }

        public string ZipCode
        {
            get
            {
                return zipCode;
            }
        }

        public string City
        {
            get
            {
                return city;
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
        }

        public int ProjectId
        {
            get
            {
                return projectId;
            }
        }

        #endregion
    }
}
