#!/bin/bash
# End-to-end tests through the site as site.sh starts it: curl with a cookie jar per user, on new users each run.
cd "$(dirname "$0")/.."
./site.sh > /dev/null || exit 1
trap './site.sh stop' EXIT
U=http://127.0.0.1:8089 T=$(mktemp -d) N=$$$RANDOM passed=0 failed=0

# get JAR PATH [CURL ARGS]: the page at the end of the redirects, for the user whose cookies are in JAR
get() { curl -s -L -b $T/$1 -c $T/$1 "${@:3}" "$U$2"; }
# signup NAME ROLE: a new user NAME$N, email NAME$N@test, password pw, with a picture
signup() {
    echo "picture of $1$N" > $T/pic
    get $1 /Home/Save -F UserName=$1$N -F Email=$1$N@test -F Password=pw -F Role=$2 -F Dob=2000-01-31 -F Gender=Female -F Picture=@$T/pic
}
signin() { get $1 /Home/Login -d "Email=$1$N@test&Password=${2:-pw}" "${@:3}"; }
t() { if "$@"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }

home() { get guest / | grep -q '<h1>Class site' && [ -s src/App_Data/EadTermProject.db ]; }

sign_up_in_out() {
    signup ann Student | grep -q 'waits for an admin' && grep -rq "picture of ann$N" src/Images/Profile &&
        [ "$(signin ann pw -o /dev/null -w '%{url_effective}')" = $U/Student ] && get ann /Home/LogOut | grep -q '<h1>Class site'
}

wrong_password() { signin ann bad | grep -q 'Invalid Email or Password'; }

admin_switches_status() {
    signup boss Admin > /dev/null; signup bob Student > /dev/null
    id=$(signin boss | grep "<td>bob$N@test</td>" | grep -o 'Id=[0-9]*')
    get boss /Admin | grep "bob$N@test" | grep -q '<td>Block</td>' &&
        get boss /Admin/ChangeStatus?$id | grep "bob$N@test" | grep -q '<td>Active</td>' &&
        get boss /Admin/ChangeStatus?$id | grep "bob$N@test" | grep -q '<td>Block</td>'
}

teacher_class_members_post() {
    signup tess Teacher > /dev/null; signup sue Student > /dev/null; signup sam Student > /dev/null; signin tess > /dev/null
    get tess /Teacher/SaveClass -d "Name=Art$N" | grep -q 'Class made' || return 1
    class=$(get tess /Teacher | grep "Art$N" | grep -o 'Id=[0-9]*')
    get tess /Teacher/Class?$class | grep -q "<h1>Art$N</h1>" || return 1
    for u in sue sam; do get tess /Teacher/Add?$(get tess /Teacher/AddMember | grep "$u$N " | grep -o 'Id=[0-9]*') > /dev/null; done
    get tess /Teacher/Class?$class | grep -q "sam$N" || return 1
    get tess /Teacher/Remove?$(get tess /Teacher/Class?$class | grep "sam$N" | grep -o 'Id=[0-9]*') > $T/page
    echo "notes $N" > "$T/notes $N.txt"
    link=$(get tess /Teacher/Post -F "file=@$T/notes $N.txt" | grep "notes $N.txt</a>" | grep -o '/Content/[^"]*')
    grep -q "sue$N" $T/page && ! grep -q "sam$N" $T/page && [ "$(get tess "$link")" = "notes $N" ]
}

post_without_file() { [[ $(get tess /Teacher/Post -F 'file=@/dev/null;filename=') == *"<h1>Art$N</h1>"*"<p>ERROR:"* ]]; }

student_classes() {
    signin sue | grep -q "Art$N</a>" && get sue /Student/Class?$class | grep -q "notes $N.txt</a>" &&
        signin sam > $T/page && grep -q "<h1>Student: sam$N</h1>" $T/page && ! grep -q '<li>' $T/page
}

t home
t sign_up_in_out
t wrong_password
t admin_switches_status
t teacher_class_members_post
t post_without_file
t student_classes
echo "$passed passed, $failed failed"
[ $failed = 0 ]
