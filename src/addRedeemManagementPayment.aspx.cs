/*
 * A page that edits the redeem point setting of type "3", which pairs a point count with a
 * per-payment amount. On each request Page_Load opens a MySQL connection from app settings and
 * looks up the type-3 setting. On first load it also fills the Active/Inactive choices and, if a
 * row exists, copies that row into the form and shows the shop-link button. Saving repeats the
 * lookup to choose between updating the first matching row and inserting one under a new ID, then
 * returns to RedeemManagement.aspx. The connection opened in Page_Load is used by every handler
 * and closed in Page_Unload.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Transactions;

using MySql.Data.MySqlClient;
using POSMySQL;
using ClsService;
using ClsModel;
using POSMySQL.POSControl;
using ClsGenTable;
using ClsUtils;

public partial class Redeem_addRedeemManagementPayment : System.Web.UI.Page
{
    private CDBUtil db = new CDBUtil();
    /// <summary>
    /// Replaced by connectionDB during each Page_Load, so handlers that run later in the same
    /// request and Page_Unload all use that connection.
    /// </summary>
    private MySqlConnection conn = new MySqlConnection();

    private RedeemPointSettingService pointSettingService = new RedeemPointSettingService();
    private RedeemPointTypeService pointTypeService = new RedeemPointTypeService();

    private genTable generate = new genTable();
    private Utils util = new Utils();

    /// <summary>
    /// Reads the DBName and DBServer app settings; if either key is absent, calling ToString on it
    /// throws before any connection is attempted.
    /// </summary>
    protected void connectionDB()
    {
        string strDB = "";
        string strSer = "";
        strDB = System.Web.Configuration.WebConfigurationManager.AppSettings["DBName"].ToString();
        strSer = System.Web.Configuration.WebConfigurationManager.AppSettings["DBServer"].ToString();

        conn = db.EstablishConnection(
                           strSer,
                            strDB);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Falls back to app-setting defaults for language and staff. StaffID is only filled here
        // together with LangID, so a session holding LangID but no StaffID gives 0 through
        // Convert.ToInt32(null).
        if (Session["LangID"] == null)
        {
            Session["LangID"] = System.Web.Configuration.WebConfigurationManager.AppSettings["LangID"];
            Session["StaffID"] = System.Web.Configuration.WebConfigurationManager.AppSettings["StaffID"];
        }

        lbBackMainPage.Text = "<a href='RedeemManagement.aspx'>Main Page</a>";

        if (Session["LangID"] != null)
        {
            int intLang = Convert.ToInt32(Session["LangID"]);
            int intStaffID = Convert.ToInt32(Session["StaffID"]);

            // Set hidden on every request, postbacks included, and made visible only on a first
            // load that finds a type-3 row.
            linkShopLink.Visible = false;

            connectionDB();

            // Queried on every request but only read on first load; the save and shop-link
            // handlers run the same query again themselves.
            DataTable dt = pointSettingService.getRedeemPointSettingByPointTypeID(db, conn
                                                                                                          , "3");
            // Filling the form only on first load keeps what the user typed from being overwritten
            // when a postback arrives.
            if (!this.Page.IsPostBack)
            {
                createRadioActivated();

                if (dt.Rows.Count > 0)
                {
                    string strID = dt.Rows[0]["RedeemID"].ToString();

                    getRedeemManagementData(strID);
                    linkShopLink.Visible = true;
                }
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
    }

    #region create Controls
    /// <summary>
    /// Values "1" and "0" match the stored Activated column. Active is preselected, so a new
    /// setting defaults to active.
    /// </summary>
    protected void createRadioActivated()
    {
        string[] strValues;
        string[] strName = { "Active", "Inactive" };
        int i;

        strValues = new string[2] { "1"
                                               , "0"};

        for (i = 0; i < strValues.Length; i++)
        {
            rdActivated.Items.Insert(i, strName[i]);
            rdActivated.Items[i].Value = strValues[i];
        }

        rdActivated.SelectedValue = "1";
    }
    #endregion
    
    /// <summary>
    /// Name, type "3" and the 01/01/1900 to 01/01/3000 range are fixed; only points, amount,
    /// description and Activated come from the form. Non-numeric point or amount text makes
    /// Convert.ToDecimal throw before any write.
    /// </summary>
    protected void btnAddData_Click(object sender, EventArgs e)
    {
        int intLang = Convert.ToInt32(Session["LangID"]);
        int intStaffID = Convert.ToInt32(Session["StaffID"]);

        string strRedeemID = "0";
        string strRedeemName = "";
        string strRedeemPoint = "";
        string strRedeemPaymentAmount = "";
        string strFromDate = "";
        string strToDate = "";
        string strRedeemType = "";
        string strDescription = "";
        string strActivated = "";

        ClsRedeemPointSettingModel pointSettingModel = new ClsRedeemPointSettingModel();
        List<ClsRedeemPointSettingModel> pointSettingLst = new List<ClsRedeemPointSettingModel>();
        DataTable dt = pointSettingService.getRedeemPointSettingByPointTypeID(db, conn
                                                                                                           , "3");
        strRedeemName = "Redeem Payment";
        strRedeemPoint = txtRedeemPoint.Text;
        strRedeemPaymentAmount = txtRedeemPaymentAmount.Text;
        strFromDate = "01/01/1900";
        strToDate = "01/01/3000";
        strRedeemType = "3";
        strDescription = txtDescription.Text;
        strActivated = rdActivated.SelectedValue;

        // When a type-3 row exists, its RedeemID is kept and the row is updated; InputBy is only
        // set on the insert branch.
        if (dt.Rows.Count > 0)
        {
            strRedeemID = dt.Rows[0]["RedeemID"].ToString();
            if (strRedeemID != "")
            {
                pointSettingModel = new ClsRedeemPointSettingModel();

                pointSettingModel.RedeemID = Convert.ToInt32(strRedeemID);
                pointSettingModel.RedeemTypeID = Convert.ToInt32(strRedeemType);
                pointSettingModel.RedeemName = strRedeemName;
                pointSettingModel.Description = strDescription;
                pointSettingModel.RedeemFromDate = Convert.ToDateTime(strFromDate);
                pointSettingModel.RedeemToDate = Convert.ToDateTime(strToDate);
                pointSettingModel.RedeemPoint = Convert.ToDecimal(strRedeemPoint);
                pointSettingModel.PerPaymentAmount = Convert.ToDecimal(strRedeemPaymentAmount);
                pointSettingModel.UpdateBy = intStaffID;
                pointSettingModel.Activated = Convert.ToInt32(strActivated);

                pointSettingLst.Add(pointSettingModel);
                pointSettingService.updateRedeemPointSettingV6(db, conn, pointSettingLst);
            }
        }
        else
        {
            DataTable dtNewID = pointSettingService.getNewRedeemPointSettingID(db, conn);

            strRedeemID = dtNewID.Rows[0]["newRedeemID"].ToString();
            // A "0" or empty new ID is replaced by 1, so the first inserted setting gets RedeemID
            // 1.
            if (strRedeemID == "0" || strRedeemID == "")
            {
                strRedeemID = "1";
            }

            pointSettingModel = new ClsRedeemPointSettingModel();
            pointSettingModel.RedeemID = Convert.ToInt32(strRedeemID);
            pointSettingModel.RedeemTypeID = Convert.ToInt32(strRedeemType);
            pointSettingModel.RedeemName = strRedeemName;
            pointSettingModel.Description = strDescription;
            pointSettingModel.RedeemFromDate = Convert.ToDateTime(strFromDate);
            pointSettingModel.RedeemToDate = Convert.ToDateTime(strToDate);
            pointSettingModel.RedeemPoint = Convert.ToDecimal(strRedeemPoint);
            pointSettingModel.PerPaymentAmount = Convert.ToDecimal(strRedeemPaymentAmount);
            pointSettingModel.InputBy = intStaffID;
            pointSettingModel.UpdateBy = intStaffID;
            pointSettingModel.Activated = Convert.ToInt32(strActivated);

            pointSettingLst.Add(pointSettingModel);
            pointSettingService.insertRedeemPointSettingV6(db, conn, pointSettingLst);
        }
        // Both branches end here, so the user always returns to the main page after a successful
        // save.
        Response.Redirect("RedeemManagement.aspx");
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("RedeemManagement.aspx");
    }

    /// <summary>
    /// Expects the ID to match a row; an empty result makes Rows[0] throw. The stored Activated
    /// value must be "1" or "0", because setting SelectedValue to a value that is not in
    /// rdActivated throws.
    /// </summary>
    protected void getRedeemManagementData(string id)
    {
        if (id != "")
        {
            DataTable dt = new DataTable();

            dt = pointSettingService.getRedeemPointSettingByID(db, conn
                                                                                      , id);

            txtRedeemPaymentAmount.Text = dt.Rows[0]["PerPaymentAmount"].ToString();
            txtRedeemPoint.Text = dt.Rows[0]["RedeemPoint"].ToString();
            txtDescription.Text = dt.Rows[0]["Description"].ToString();
            rdActivated.SelectedValue = dt.Rows[0]["Activated"].ToString();
        }
    }

    /// <summary>
    /// Needs a type-3 row to exist, because Rows[0] is read without a check; the button is only
    /// shown when first load found such a row.
    /// </summary>
    protected void linkShopLink_Click(object sender, EventArgs e)
    {
        string strID = "";

        DataTable dt = pointSettingService.getRedeemPointSettingByPointTypeID(db, conn
                                                                                                            , "3");

        strID = dt.Rows[0]["RedeemID"].ToString();
        // Passes type 3 and the current RedeemID so the shop-link page works on this same setting.
        Response.Redirect("addRedeemManagementShopLink.aspx?type=3&id=" + strID);
    }
}
