/*
 * Holds one user's equipment access rows in a typed DataSet whose single table, with five columns,
 * is built in code. The table's row-type overrides make its rows typed, and an
 * IAccountDataProvider exposes the set as AccountData.
 */
using System;
using System.Data;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// The logged-on user's account data: a typed DataSet.
    /// </summary>
    public class AccountDataSet : DataSet
    {
        public AccountDataSet()
        {
            this.T_MEQUIP_ACC_LEVEL = new T_MEQUIP_ACC_LEVELDataTable();
            // Adding the table to Tables lets operations on the whole DataSet, such as merging or
            // writing XML, include it; the property keeps a typed handle to the same table.
            this.Tables.Add(this.T_MEQUIP_ACC_LEVEL);
        }

        /// <summary>The user's access levels to the equipment.</summary>
        public T_MEQUIP_ACC_LEVELDataTable T_MEQUIP_ACC_LEVEL { get; private set; }

        public class T_MEQUIP_ACC_LEVELDataTable : DataTable
        {
            public T_MEQUIP_ACC_LEVELDataTable()
                : base("T_MEQUIP_ACC_LEVEL")
            {
                this.Columns.Add("USER_SEQ", typeof(int));
                this.Columns.Add("EQUIPMENT_ID", typeof(int));
                this.Columns.Add("EQUIPMENT_LOG_ID", typeof(string));
                this.Columns.Add("EQUIPMENT_LOG_PASS", typeof(string));
                this.Columns.Add("ACCESS_LEVEL", typeof(int));
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes NewRow and loaded rows
            /// T_MEQUIP_ACC_LEVELRow instances, so rows of this table can be cast to that type.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(T_MEQUIP_ACC_LEVELRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new T_MEQUIP_ACC_LEVELRow(builder);
            }
        }

        public class T_MEQUIP_ACC_LEVELRow : DataRow
        {
            internal T_MEQUIP_ACC_LEVELRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string EQUIPMENT_LOG_PASS
            {
                // Casting DBNull throws InvalidCastException, so a row whose password column is
                // null can't be read through this property.
                get { return (string)this["EQUIPMENT_LOG_PASS"]; }
                set { this["EQUIPMENT_LOG_PASS"] = value; }
            }
        }
    }

    /// <summary>
    /// Provides the logged-on user's account data.
    /// </summary>
    public interface IAccountDataProvider
    {
        string UserId { get; set; }

        AccountDataSet AccountData { get; }

        bool LoadData();

        bool LoadDataRemote();
    }
}
