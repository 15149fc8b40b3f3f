/*
 * Reads and writes RedeemPointSetting rows through CDBUtil, on a connection the caller opens and
 * keeps open. The lookups by type or ID return DataTables, and another query proposes the next
 * RedeemID. The insert and update methods run one statement for each model in a list.
 * getParameters binds each model's fields to the named placeholders that both statements share.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;
using ClsModel;

namespace ClsService
{
    public class RedeemPointSettingService
    {
        public DataTable getRedeemPointSettingByPointTypeID(CDBUtil db, MySqlConnection conn, string strTypeID)
        {
            return db.List("SELECT * FROM RedeemPointSetting WHERE RedeemTypeID = @RedeemTypeID", conn,
                           new MySqlParameter("@RedeemTypeID", strTypeID));
        }

        public DataTable getRedeemPointSettingByID(CDBUtil db, MySqlConnection conn, string strID)
        {
            return db.List("SELECT * FROM RedeemPointSetting WHERE RedeemID = @RedeemID", conn,
                           new MySqlParameter("@RedeemID", strID));
        }

        /// <summary>
        /// MAX(RedeemID) + 1 is one more than the largest ID; for example, it gives 7 when the
        /// highest is 6. On an empty table MAX is NULL, so the single row holds DBNull rather than
        /// 1.
        /// </summary>
        public DataTable getNewRedeemPointSettingID(CDBUtil db, MySqlConnection conn)
        {
            return db.List("SELECT MAX(RedeemID) + 1 AS newRedeemID FROM RedeemPointSetting", conn);
        }

        public void insertRedeemPointSettingV6(CDBUtil db, MySqlConnection conn, List<ClsRedeemPointSettingModel> pointSettingLst)
        {
            // Each model runs as its own statement. An exception stops the loop, and rows already
            // inserted stay because no transaction is opened here. An empty list does nothing.
            foreach (ClsRedeemPointSettingModel pointSettingModel in pointSettingLst)
            {
                db.sqlExecute("INSERT INTO RedeemPointSetting (RedeemID, RedeemTypeID, RedeemName, Description, RedeemFromDate, "
                              + "RedeemToDate, RedeemPoint, PerPaymentAmount, InputBy, UpdateBy, Activated) VALUES (@RedeemID, "
                              + "@RedeemTypeID, @RedeemName, @Description, @RedeemFromDate, @RedeemToDate, @RedeemPoint, "
                              + "@PerPaymentAmount, @InputBy, @UpdateBy, @Activated)", conn, getParameters(pointSettingModel));
            }
        }

        public void updateRedeemPointSettingV6(CDBUtil db, MySqlConnection conn, List<ClsRedeemPointSettingModel> pointSettingLst)
        {
            foreach (ClsRedeemPointSettingModel pointSettingModel in pointSettingLst)
            {
                // The update matches on RedeemID, so a model whose ID has no row changes nothing.
                // InputBy is bound but is not in the SET list, so its stored value is kept.
                db.sqlExecute("UPDATE RedeemPointSetting SET RedeemTypeID = @RedeemTypeID, RedeemName = @RedeemName, "
                              + "Description = @Description, RedeemFromDate = @RedeemFromDate, RedeemToDate = @RedeemToDate, "
                              + "RedeemPoint = @RedeemPoint, PerPaymentAmount = @PerPaymentAmount, UpdateBy = @UpdateBy, "
                              + "Activated = @Activated WHERE RedeemID = @RedeemID", conn, getParameters(pointSettingModel));
            }
        }

        /// <summary>
        /// The INSERT and UPDATE texts both use these names, so a renamed placeholder must be
        /// changed here too.
        /// </summary>
        private MySqlParameter[] getParameters(ClsRedeemPointSettingModel pointSettingModel)
        {
            return new MySqlParameter[] {
                new MySqlParameter("@RedeemID", pointSettingModel.RedeemID),
                new MySqlParameter("@RedeemTypeID", pointSettingModel.RedeemTypeID),
                new MySqlParameter("@RedeemName", pointSettingModel.RedeemName),
                new MySqlParameter("@Description", pointSettingModel.Description),
                new MySqlParameter("@RedeemFromDate", pointSettingModel.RedeemFromDate),
                new MySqlParameter("@RedeemToDate", pointSettingModel.RedeemToDate),
                new MySqlParameter("@RedeemPoint", pointSettingModel.RedeemPoint),
                new MySqlParameter("@PerPaymentAmount", pointSettingModel.PerPaymentAmount),
                new MySqlParameter("@InputBy", pointSettingModel.InputBy),
                new MySqlParameter("@UpdateBy", pointSettingModel.UpdateBy),
                new MySqlParameter("@Activated", pointSettingModel.Activated) };
        }
    }
}
