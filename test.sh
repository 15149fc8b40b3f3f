#!/usr/bin/env bash
# Serves the page with run.sh, drives it with curl and reads the table with mysql.
cd "$(dirname "$0")"
shopt -s extglob
url=http://127.0.0.1:8080/addRedeemManagementPayment.aspx
jar=$(mktemp)
log=$(mktemp)
passed=0
failed=0
setsid ./run.sh > "$log" 2>&1 &
server=$!
trap 'kill -- -$server; wait $server; rm -f "$jar" "$log"; mv src/Web.config{.bak,} 2>/dev/null' EXIT
until curl -sf -o /dev/null $url; do
    kill -0 $server 2>/dev/null || { cat "$log"; echo "0 passed, 1 failed"; exit 1; }
    sleep 1
done

check() # check NAME ACTUAL PATTERN
{
    if [[ $2 == $3 ]]; then
        passed=$((passed + 1)); echo "ok - $1"
    else
        failed=$((failed + 1)); echo "FAILED - $1: got '$2'"
    fi
}
sql() { mysql -N pos -e "$1"; }
open() { page=$(curl -s -c "$jar" -b "$jar" $url); }
post() # post FIELD=VALUE...: posts the opened page's form back, prints the status and where it sends to
{
    local hidden=(__VIEWSTATE __EVENTVALIDATION) args=() field
    for field in "${hidden[@]}"; do
        args+=(--data-urlencode "$field=$(sed -n "s/.*id=\"$field\" value=\"\([^\"]*\)\".*/\1/p" <<<"$page")")
    done
    for field in "$@"; do args+=(--data-urlencode "$field"); done
    curl -s -o /dev/null -w '%{http_code} %{redirect_url}' -b "$jar" "${args[@]}" $url
}
row="SELECT RedeemID, RedeemTypeID, RedeemName, Description, RedeemFromDate, RedeemToDate, RedeemPoint,
     PerPaymentAmount, Activated FROM RedeemPointSetting"

sql "DELETE FROM RedeemPointSetting"
open
check "empty table: form, Main Page link, Active picked" "$page" \
    "*id=\"form1\"*'RedeemManagement.aspx'>Main Page*value=\"1\" checked=\"checked\"*"
check "empty table: no Shop Link" "$page" '!(*linkShopLink*)'
sql "INSERT INTO RedeemPointSetting VALUES (4, 3, 'Redeem Payment', 'Spring', '1900-01-01', '3000-01-01', 12.5, 3, 1, 1, 0)"
open
check "setting: values fill the page" "$page" '*value="12.50"*value="3.00"*value="Spring"*value="0" checked*linkShopLink*'

sql "DELETE FROM RedeemPointSetting"
open
check "first save sends to RedeemManagement.aspx" "$(post txtRedeemPoint=100 txtRedeemPaymentAmount=25.5 \
    "txtDescription=Bob's points" rdActivated=1 btnAddData=Save)" "302 */RedeemManagement.aspx"
check "first save inserts RedeemID 1" "$(sql "$row")" \
    "1	3	Redeem Payment	Bob's points	1900-01-01 00:00:00	3000-01-01 00:00:00	100.00	25.50	1"
open
post txtRedeemPoint=200 txtRedeemPaymentAmount=10 txtDescription=Second rdActivated=0 btnAddData=Save > /dev/null
check "second save updates that row" "$(sql "$row")" "1	3	Redeem Payment	Second	*	200.00	10.00	0"
open
check "reopened page shows the update" "$page" '*value="200.00"*value="Second"*value="0" checked*'
open
check "cancel sends to RedeemManagement.aspx" "$(post txtRedeemPoint=5 rdActivated=1 btnCancel=Cancel)" \
    "302 */RedeemManagement.aspx"
check "cancel leaves the table" "$(sql "$row")" "1	3	Redeem Payment	Second	*	200.00	10.00	0"

sql "DELETE FROM RedeemPointSetting;
     INSERT INTO RedeemPointSetting VALUES (7, 1, 'Other', '', '1900-01-01', '3000-01-01', 1, 1, 1, 1, 1)"
open
post txtRedeemPoint=1 txtRedeemPaymentAmount=1 txtDescription= rdActivated=1 btnAddData=Save > /dev/null
check "save after RedeemID 7 creates 8" "$(sql "SELECT RedeemID FROM RedeemPointSetting WHERE RedeemTypeID = 3")" 8
open
check "Shop Link sends to its shops" "$(post __EVENTTARGET=linkShopLink __EVENTARGUMENT=)" \
    "302 */addRedeemManagementShopLink.aspx?type=3&id=8"

sed -i.bak '/LangID\|StaffID/d' src/Web.config
: > "$jar"
sleep 5
open
post txtRedeemPoint=9 txtRedeemPaymentAmount=9 txtDescription= rdActivated=1 btnAddData=Save > /dev/null
check "no sign-in: nothing shown or saved" "$page $(sql "$row")" '!(*value="1.00"*|*9.00*)'

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
