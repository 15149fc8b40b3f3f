CREATE TABLE IF NOT EXISTS RedeemPointSetting (
    RedeemID INT NOT NULL PRIMARY KEY,
    RedeemTypeID INT NOT NULL,
    RedeemName VARCHAR(100) NOT NULL,
    Description VARCHAR(255),
    RedeemFromDate DATETIME,
    RedeemToDate DATETIME,
    RedeemPoint DECIMAL(18,2),
    PerPaymentAmount DECIMAL(18,2),
    InputBy INT,
    UpdateBy INT,
    Activated INT
);
