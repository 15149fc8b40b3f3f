/*
 * Carries one RedeemPointSetting row: its IDs, name, description, active date range, point and
 * per-payment amounts, input and update user IDs, and an integer activation flag.
 */
using System;

namespace ClsModel
{
    public class ClsRedeemPointSettingModel
    {
        public int RedeemID { get; set; }
        public int RedeemTypeID { get; set; }
        public string RedeemName { get; set; }
        public string Description { get; set; }
        public DateTime RedeemFromDate { get; set; }
        public DateTime RedeemToDate { get; set; }
        public decimal RedeemPoint { get; set; }
        public decimal PerPaymentAmount { get; set; }
        public int InputBy { get; set; }
        public int UpdateBy { get; set; }
        public int Activated { get; set; }
    }
}
