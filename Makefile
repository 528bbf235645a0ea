# make deps: the packages; make: the SQL Server stand-in; make run: the site at http://127.0.0.1:8080/;
# make test: the tests against a copy of the site with a fresh database, on ports of its own.
STUB = src/bin/SqlClient.dll
DB = src/App_Data/aspnetdb.sqlite
RUN = /tmp/lecturers-run
TEST = /tmp/lecturers-test
TEST_DB = $(TEST)/site/App_Data/aspnetdb.sqlite

# start SITE,HTTP-PORT,FASTCGI-PORT,FOLDER: Mono's FastCGI server in the background, then nginx in front.
start = mkdir -p $(4) && sed 's|@SITE@|$(1)|; s|@PORT@|$(2)|; s|@FASTCGI@|$(3)|; s|@TMP@|$(4)|' nginx.conf > $(4)/nginx.conf && \
	trap 'kill $$(cat $(4)/mono.pid); nginx -c $(4)/nginx.conf -s stop' EXIT && trap exit INT TERM && \
	{ fastcgi-mono-server4 /applications=/:$(1) /socket=tcp:127.0.0.1:$(3) > $(4)/mono.log 2>&1 & echo $$! > $(4)/mono.pid; } && \
	nginx -c $(4)/nginx.conf

all: $(STUB)

$(STUB): stubs/SqlClient.cs
	mkdir -p src/bin
	mcs -target:library -out:$@ -r:System.Data.dll -r:Mono.Data.Sqlite.dll $<

$(DB):
	sqlite3 $@ < src/App_Data/aspnetdb.sql

deps:
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-complete mono-fastcgi-server4 nginx-light sqlite3 curl

run: $(STUB) $(DB)
	$(call start,$(CURDIR)/src,8080,9000,$(RUN)) -g 'daemon off;'

test: $(STUB)
	rm -rf $(TEST) && mkdir -p $(TEST) && cp -r src $(TEST)/site && rm -f $(TEST_DB)
	sqlite3 $(TEST_DB) < src/App_Data/aspnetdb.sql
	$(call start,$(TEST)/site,18080,19000,$(TEST)) && \
	for i in $$(seq 60); do curl -sf -o /dev/null http://127.0.0.1:18080/Login.aspx && break; sleep 1; done && \
	SITE_URL=http://127.0.0.1:18080 DB=$(TEST_DB) dotnet test tests

.PHONY: all deps run test
