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
# activate NAME...: the admin lets each in
activate() { for u in "$@"; do get boss /Admin/ChangeStatus?$(get boss /Admin | grep "<td>$u$N@test</td>" | grep -o 'Id=[0-9]*') > /dev/null; done; }
t() { if "$@"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }

home() { get guest / | grep -q '<h1>Class site' && [ -s src/App_Data/EadTermProject.db ] && get guest /Student | grep -q '<h1>Sign in'; }

sign_up_in_out() {
    signup ann Student | grep -q 'waits for an admin' && grep -rq "picture of ann$N" src/Images/Profile &&
        signin ann | grep -q 'Invalid Email or Password' && activate ann &&
        [ "$(signin ann pw -o /dev/null -w '%{url_effective}')" = $U/Student ] && get ann /Home/LogOut | grep -q '<h1>Class site' &&
        get ann /Student | grep -q '<h1>Sign in'
}

wrong_password() { signin ann bad | grep -q 'Invalid Email or Password'; }

admin_switches_status() {
    signup bob Student > /dev/null
    id=$(get boss /Admin | grep "<td>bob$N@test</td>" | grep -o 'Id=[0-9]*')
    get bob /Admin/ChangeStatus?$id | grep -q '<h1>Sign in' &&
        get boss /Admin | grep "bob$N@test" | grep -q '<td>Block</td>' &&
        get boss /Admin/ChangeStatus?$id | grep "bob$N@test" | grep -q '<td>Active</td>' &&
        get boss /Admin/ChangeStatus?$id | grep "bob$N@test" | grep -q '<td>Block</td>'
}

teacher_class_members_post() {
    for u in tess:Teacher tom:Teacher sue:Student sam:Student; do signup ${u%:*} ${u#*:} > /dev/null; done
    activate tess tom sue sam; signin tess > /dev/null; signin tom > /dev/null; signin sue > /dev/null
    get tess /Teacher/SaveClass -d "Name=Art$N" | grep -q 'Class made' || return 1
    class=$(get tess /Teacher | grep "Art$N" | grep -o 'Id=[0-9]*')
    get tess /Teacher/Class?$class | grep -q "<h1>Art$N</h1>" || return 1
    for u in sue sam; do get tess /Teacher/Add?$(get tess /Teacher/AddMember | grep "$u$N " | grep -o 'Id=[0-9]*') > /dev/null; done
    get tess /Teacher/Class?$class | grep -q "sam$N" || return 1
    get tess /Teacher/Remove?$(get tess /Teacher/Class?$class | grep "sam$N" | grep -o 'Id=[0-9]*') > $T/page
    # a page from the class's lessons is posted as it is; only the class's teacher can post to it
    echo "<%= \"notes\" %> $N" > "$T/notes $N.aspx"
    get tom /Teacher/Class?$class > /dev/null; get tom /Teacher/Post -F "file=@$T/notes $N.aspx" > /dev/null
    get sue /Teacher/Post -F "file=@$T/notes $N.aspx" | grep -q '<h1>Sign in' || return 1
    link=$(get tess /Teacher/Post -F "file=@$T/notes $N.aspx" | grep "notes $N.aspx</a>" | grep -o '/Content/[^"]*')
    grep -q "sue$N" $T/page && ! grep -q "sam$N" $T/page && [ "$(get tess "$link")" = "<%= \"notes\" %> $N" ] &&
        [ $(get tess /Teacher/Class?$class | grep -c "notes $N.aspx</a>") = 1 ]
}

post_without_file() { [[ $(get tess /Teacher/Post -F 'file=@/dev/null;filename=') == *"<h1>Art$N</h1>"*"<p>ERROR:"* ]]; }

student_classes() {
    signin sue | grep -q "Art$N</a>" && get sue /Student/Class?$class | grep -q "notes $N.aspx</a>" &&
        signin sam > $T/page && grep -q "<h1>Student: sam$N</h1>" $T/page && ! grep -q '<li>' $T/page
}

# many users at once: each page is served
at_once() {
    for i in $(seq 15); do get tess$i /Home/Login -d "Email=tess$N@test&Password=pw" -o /dev/null; done
    [ -z "$(for r in 1 2 3; do for i in $(seq 15); do get tess$i /Teacher/Class?$class -w '%{http_code}\n' -o /dev/null &
        get tess$i /Teacher -w '%{http_code}\n' -o /dev/null & done; wait; done | grep -v 200)" ]
}

t home
# The first admin is let in in the database, as the README says.
signup boss Admin > /dev/null
sqlite3 src/App_Data/EadTermProject.db "UPDATE [User] SET Status = 'Active' WHERE Email = 'boss$N@test'"
signin boss > /dev/null
t sign_up_in_out
t wrong_password
t admin_switches_status
t teacher_class_members_post
t post_without_file
t student_classes
t at_once
echo "$passed passed, $failed failed"
[ $failed = 0 ]
