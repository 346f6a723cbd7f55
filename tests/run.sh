#!/bin/bash
# Serves the site with start.sh and drives both pages with curl as a browser does.
cd "$(dirname "$0")/.."
site=src/csExceptionSnippet
url=http://127.0.0.1:8080
tmp=$(mktemp -d)
passed=0
failed=0
setsid ./start.sh >"$tmp/start.log" 2>&1 &
pgid=$!
trap 'kill -- -$pgid 2>/dev/null; rm -rf "$tmp" $site/run-a.txt $site/run-b.txt $site/run-empty.txt' EXIT
for i in $(seq 120)
do
    curl -sf -o /dev/null $url/ErrorEvent.aspx && break
    sleep 1
done

# Passes when the last answer holds the text, or with a third argument 1, when it lacks it.
check()
{
    grep -qF -- "$2" "$tmp/page"
    if [ $? -eq "${3:-0}" ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: $1"
    fi
}

# GET a page; the answer is in $tmp/page.
get()
{
    curl -s -b "$tmp/jar" -c "$tmp/jar" -o "$tmp/page" $url/$1
}

# POST back the form of the last answer with the extra fields given, as -F NAME=VALUE.
post()
{
    local page=$1
    shift
    local fields=()
    for name in __VIEWSTATE __EVENTVALIDATION
    do
        fields+=(-F "$name=$(sed -n "s/.*id=\"$name\" value=\"\([^\"]*\)\".*/\1/p" "$tmp/page")")
    done
    curl -sL -b "$tmp/jar" -c "$tmp/jar" -o "$tmp/page" "${fields[@]}" "$@" $url/$page
}

# ErrorEvent: the button's error is shown once, after the redirect.
get ErrorEvent.aspx
post ErrorEvent.aspx -F "butError=Throw Error"
check "ErrorEvent shows the error" \
    "<p>The following error occurred:</p>The user is already logged on to the server"
get ErrorEvent.aspx
check "a reload clears the error" "error occurred" 1

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
