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
trap 'kill -- -$pgid 2>/dev/null; rm -rf "$tmp" $site/run-a.txt $site/run-b.txt $site/run-empty.txt $site/run-c.aspx' EXIT
for i in $(seq 120)
do
    curl -sf -o /dev/null $url/ErrorEvent.aspx && break
    sleep 1
done

# Passes when the last answer (or the file in $in) holds the text, or with a third argument 1, when it lacks it.
check()
{
    grep -sqF -- "$2" "${in:-$tmp/page}"
    if [ $? -eq "${3:-0}" ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: $1"
    fi
}

# Fetch a page with the curl arguments given after it, following a redirect; the answer is in $tmp/page.
get()
{
    curl -sL -b "$tmp/jar" -c "$tmp/jar" -o "$tmp/page" "${@:2}" $url/$1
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
    get $page "${fields[@]}" "$@"
}

# ErrorEvent: the button's error is shown once, after the redirect.
get ErrorEvent.aspx
post ErrorEvent.aspx -F "butError=Throw Error"
check "ErrorEvent shows the error" \
    "<p>The following error occurred:</p>The user is already logged on to the server"
get ErrorEvent.aspx
check "a reload clears the error" "error occurred" 1

# ListFile: each upload is saved and listed, the newest selected; an empty file is reported.
printf 'alpha\n' >"$tmp/run-a.txt"
printf 'beta\n' >"$tmp/run-b.txt"
: >"$tmp/run-empty.txt"
get ListFile.aspx
post ListFile.aspx -F "filUpload=@$tmp/run-a.txt" -F butUpload=Upload
post ListFile.aspx -F "filUpload=@$tmp/run-b.txt" -F butUpload=Upload
check "ListFile lists the first file" '<option value="run-a.txt">run-a.txt</option>'
check "ListFile selects the newest file" '<option selected="selected" value="run-b.txt">run-b.txt</option>'
in=$site/run-a.txt check "the first file is saved" alpha
in=$site/run-b.txt check "the second file is saved" beta
post ListFile.aspx -F "filUpload=@$tmp/run-empty.txt" -F butUpload=Upload
check "ListFile reports an empty file" "<p>The file does not exist.</p>"
check "the list keeps its files" '<option value="run-a.txt">run-a.txt</option>'
check "the list keeps its files" 'value="run-b.txt">run-b.txt</option>'
# A page, or a file over one that is there, is refused and not saved.
post ListFile.aspx -F "filUpload=@$tmp/run-b.txt;filename=run-c.aspx" -F butUpload=Upload
check "ListFile refuses a page" "<p>The file could not be saved to the server.</p>"
post ListFile.aspx -F "filUpload=@$tmp/run-b.txt;filename=run-a.txt" -F butUpload=Upload
in=$site/run-a.txt check "an uploaded file is kept" alpha

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
