-- The main database (safespace) of Safe.Class, written for PostgreSQL, on which
-- stubs/SqlServerStandIn runs the project's stored procedures: each <T>_Sel_sp returns a
-- refcursor (ONE: the row with @ID; SEARCH: the rows that @SearchWhere selects), each
-- <T>_Save_sp returns the IDs of the rows it wrote (INSERT, UPDATE, DELETE). Table and
-- column names are the entities' (PostgreSQL folds them to lower case).

-- isnull(a, b) as in T-SQL: a, else b in a's type ('' is 0 for numbers), so the
-- SearchWhere text that AddSearchWhere builds runs as written.
CREATE FUNCTION isnull(a integer, b text) RETURNS integer LANGUAGE sql IMMUTABLE AS
    $$ SELECT coalesce(a, CASE WHEN b = '' THEN 0 ELSE b::integer END) $$;
CREATE FUNCTION isnull(a numeric, b text) RETURNS numeric LANGUAGE sql IMMUTABLE AS
    $$ SELECT coalesce(a, CASE WHEN b = '' THEN 0 ELSE b::numeric END) $$;
CREATE FUNCTION isnull(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS
    $$ SELECT coalesce(a, b) $$;

-- SchoolInfo (SourceCode/SchoolInfoBase.cs)
CREATE TABLE schoolinfo (
    id serial PRIMARY KEY,
    schoolno varchar(20), schoolname varchar(100), address varchar(100), license varchar(50),
    organizecode varchar(50), enterprisecode varchar(50), schoolmaster varchar(20),
    mastertel varchar(50), mastermobile varchar(50), jobcharge varchar(20),
    chargetel varchar(50), chargemobile varchar(50), website varchar(50), postcode varchar(20),
    email varchar(50), priovince varchar(2), shooltype varchar(2), shoollevel varchar(2),
    educationtype varchar(20), teachertotal integer, workertotal integer, hightitletotal integer,
    midtitletotal integer, schoolarea varchar(20), localper numeric(18,2), otherper numeric(18,2),
    distribute varchar(200), lifemanage varchar(2), remark varchar(1000), datafrom varchar(2),
    confirmmethod varchar(2), cooperation varchar(2), evaluation varchar(2),
    judgeidea varchar(500), confirmcharger varchar(20), confirmdt varchar(40),
    fillformdt varchar(40), lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION schoolinfo_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolno varchar DEFAULT NULL, schoolname varchar DEFAULT NULL, address varchar DEFAULT NULL,
    license varchar DEFAULT NULL, organizecode varchar DEFAULT NULL,
    enterprisecode varchar DEFAULT NULL, schoolmaster varchar DEFAULT NULL,
    mastertel varchar DEFAULT NULL, mastermobile varchar DEFAULT NULL,
    jobcharge varchar DEFAULT NULL, chargetel varchar DEFAULT NULL,
    chargemobile varchar DEFAULT NULL, website varchar DEFAULT NULL,
    postcode varchar DEFAULT NULL, email varchar DEFAULT NULL, priovince varchar DEFAULT NULL,
    shooltype varchar DEFAULT NULL, shoollevel varchar DEFAULT NULL,
    educationtype varchar DEFAULT NULL, teachertotal integer DEFAULT NULL,
    workertotal integer DEFAULT NULL, hightitletotal integer DEFAULT NULL,
    midtitletotal integer DEFAULT NULL, schoolarea varchar DEFAULT NULL,
    localper numeric DEFAULT NULL, otherper numeric DEFAULT NULL,
    distribute varchar DEFAULT NULL, lifemanage varchar DEFAULT NULL,
    remark varchar DEFAULT NULL, datafrom varchar DEFAULT NULL,
    confirmmethod varchar DEFAULT NULL, cooperation varchar DEFAULT NULL,
    evaluation varchar DEFAULT NULL, judgeidea varchar DEFAULT NULL,
    confirmcharger varchar DEFAULT NULL, confirmdt varchar DEFAULT NULL,
    fillformdt varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolinfo t WHERE t.id = id;
    ELSIF trantype = 'FillSchoolName' THEN
        OPEN c FOR SELECT t.id AS "ID", t.schoolname AS "SchoolName" FROM schoolinfo t ORDER BY t.id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolinfo' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolinfo_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolno varchar DEFAULT NULL, schoolname varchar DEFAULT NULL, address varchar DEFAULT NULL,
    license varchar DEFAULT NULL, organizecode varchar DEFAULT NULL,
    enterprisecode varchar DEFAULT NULL, schoolmaster varchar DEFAULT NULL,
    mastertel varchar DEFAULT NULL, mastermobile varchar DEFAULT NULL,
    jobcharge varchar DEFAULT NULL, chargetel varchar DEFAULT NULL,
    chargemobile varchar DEFAULT NULL, website varchar DEFAULT NULL,
    postcode varchar DEFAULT NULL, email varchar DEFAULT NULL, priovince varchar DEFAULT NULL,
    shooltype varchar DEFAULT NULL, shoollevel varchar DEFAULT NULL,
    educationtype varchar DEFAULT NULL, teachertotal integer DEFAULT NULL,
    workertotal integer DEFAULT NULL, hightitletotal integer DEFAULT NULL,
    midtitletotal integer DEFAULT NULL, schoolarea varchar DEFAULT NULL,
    localper numeric DEFAULT NULL, otherper numeric DEFAULT NULL,
    distribute varchar DEFAULT NULL, lifemanage varchar DEFAULT NULL,
    remark varchar DEFAULT NULL, datafrom varchar DEFAULT NULL,
    confirmmethod varchar DEFAULT NULL, cooperation varchar DEFAULT NULL,
    evaluation varchar DEFAULT NULL, judgeidea varchar DEFAULT NULL,
    confirmcharger varchar DEFAULT NULL, confirmdt varchar DEFAULT NULL,
    fillformdt varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolinfo (schoolno, schoolname, address, license, organizecode, enterprisecode,
            schoolmaster, mastertel, mastermobile, jobcharge, chargetel, chargemobile,
            website, postcode, email, priovince, shooltype, shoollevel, educationtype,
            teachertotal, workertotal, hightitletotal, midtitletotal, schoolarea, localper,
            otherper, distribute, lifemanage, remark, datafrom, confirmmethod, cooperation,
            evaluation, judgeidea, confirmcharger, confirmdt, fillformdt, lasteditby,
            lasteditdt)
            VALUES (schoolno, schoolname, address, license, organizecode, enterprisecode,
            schoolmaster, mastertel, mastermobile, jobcharge, chargetel, chargemobile,
            website, postcode, email, priovince, shooltype, shoollevel, educationtype,
            teachertotal, workertotal, hightitletotal, midtitletotal, schoolarea, localper,
            otherper, distribute, lifemanage, remark, datafrom, confirmmethod, cooperation,
            evaluation, judgeidea, confirmcharger, confirmdt, fillformdt, lasteditby,
            lasteditdt) RETURNING schoolinfo.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolinfo t SET schoolno = schoolno, schoolname = schoolname, address = address,
            license = license, organizecode = organizecode, enterprisecode = enterprisecode,
            schoolmaster = schoolmaster, mastertel = mastertel, mastermobile = mastermobile,
            jobcharge = jobcharge, chargetel = chargetel, chargemobile = chargemobile,
            website = website, postcode = postcode, email = email, priovince = priovince,
            shooltype = shooltype, shoollevel = shoollevel, educationtype = educationtype,
            teachertotal = teachertotal, workertotal = workertotal,
            hightitletotal = hightitletotal, midtitletotal = midtitletotal,
            schoolarea = schoolarea, localper = localper, otherper = otherper,
            distribute = distribute, lifemanage = lifemanage, remark = remark,
            datafrom = datafrom, confirmmethod = confirmmethod, cooperation = cooperation,
            evaluation = evaluation, judgeidea = judgeidea, confirmcharger = confirmcharger,
            confirmdt = confirmdt, fillformdt = fillformdt, lasteditby = lasteditby,
            lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolinfo t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolPlan (Data.Class/DataAccessLayer/SchoolPlanBase.cs)
CREATE TABLE schoolplan (
    id serial PRIMARY KEY,
    schoolid integer, deliverdt varchar(40), boytotal integer, girltotal integer,
    lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION schoolplan_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, deliverdt varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolplan t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolplan' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolplan_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, deliverdt varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolplan (schoolid, deliverdt, boytotal, girltotal, lasteditby, lasteditdt)
            VALUES (schoolid, deliverdt, boytotal, girltotal, lasteditby, lasteditdt) RETURNING schoolplan.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolplan t SET schoolid = schoolid, deliverdt = deliverdt, boytotal = boytotal,
            girltotal = girltotal, lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolplan t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolMajor (DataAccessLayer/SchoolMajorBase.cs)
CREATE TABLE schoolmajor (
    id serial PRIMARY KEY,
    schoolid integer, major varchar(20), schoolsystem varchar(10), lasteditby varchar(20),
    lasteditdt varchar(40)
);
CREATE FUNCTION schoolmajor_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, major varchar DEFAULT NULL, schoolsystem varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolmajor t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolmajor' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolmajor_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, major varchar DEFAULT NULL, schoolsystem varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolmajor (schoolid, major, schoolsystem, lasteditby, lasteditdt)
            VALUES (schoolid, major, schoolsystem, lasteditby, lasteditdt) RETURNING schoolmajor.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolmajor t SET schoolid = schoolid, major = major, schoolsystem = schoolsystem,
            lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolmajor t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolOnTotal (DataAccessLayer/SchoolOnTotalBase.cs)
CREATE TABLE schoolontotal (
    id serial PRIMARY KEY,
    schoolid integer, grade varchar(20), boytotal integer, girltotal integer,
    lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION schoolontotal_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, grade varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolontotal t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolontotal' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolontotal_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, grade varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolontotal (schoolid, grade, boytotal, girltotal, lasteditby, lasteditdt)
            VALUES (schoolid, grade, boytotal, girltotal, lasteditby, lasteditdt) RETURNING schoolontotal.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolontotal t SET schoolid = schoolid, grade = grade, boytotal = boytotal, girltotal = girltotal,
            lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolontotal t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolReal (Class/DataAccessLayer/SchoolReal.cs)
CREATE TABLE schoolreal (
    id serial PRIMARY KEY,
    schoolid integer, deliverdt varchar(40), boytotal integer, girltotal integer,
    leaderid integer, lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION schoolreal_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, deliverdt varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, leaderid integer DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolreal t WHERE t.id = id;
    ELSIF trantype = 'Total' THEN
        OPEN c FOR SELECT coalesce(sum(t.boytotal), 0) AS "BoyTotal", coalesce(sum(t.girltotal), 0) AS "GirlTotal",
            coalesce(sum(t.boytotal), 0) + coalesce(sum(t.girltotal), 0) AS "Total"
            FROM schoolreal t WHERE t.schoolid = schoolid;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolreal' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolreal_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, deliverdt varchar DEFAULT NULL, boytotal integer DEFAULT NULL,
    girltotal integer DEFAULT NULL, leaderid integer DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolreal (schoolid, deliverdt, boytotal, girltotal, leaderid, lasteditby, lasteditdt)
            VALUES (schoolid, deliverdt, boytotal, girltotal, leaderid, lasteditby, lasteditdt) RETURNING schoolreal.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolreal t SET schoolid = schoolid, deliverdt = deliverdt, boytotal = boytotal,
            girltotal = girltotal, leaderid = leaderid, lasteditby = lasteditby,
            lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolreal t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolRelation (WEB/App_Code/Class/DataAccessLayer/SchoolRelationBase.cs)
CREATE TABLE schoolrelation (
    id serial PRIMARY KEY,
    schoolid integer, chargername varchar(20), relationname varchar(20), relationtel varchar(50),
    relationdate varchar(40), remark varchar(2000), lasteditby varchar(20),
    lasteditdt varchar(40)
);
CREATE FUNCTION schoolrelation_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, chargername varchar DEFAULT NULL,
    relationname varchar DEFAULT NULL, relationtel varchar DEFAULT NULL,
    relationdate varchar DEFAULT NULL, remark varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolrelation t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolrelation' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolrelation_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, chargername varchar DEFAULT NULL,
    relationname varchar DEFAULT NULL, relationtel varchar DEFAULT NULL,
    relationdate varchar DEFAULT NULL, remark varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolrelation (schoolid, chargername, relationname, relationtel, relationdate, remark,
            lasteditby, lasteditdt)
            VALUES (schoolid, chargername, relationname, relationtel, relationdate, remark,
            lasteditby, lasteditdt) RETURNING schoolrelation.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolrelation t SET schoolid = schoolid, chargername = chargername, relationname = relationname,
            relationtel = relationtel, relationdate = relationdate, remark = remark,
            lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolrelation t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolAttach (WEB/App_Code/Class/DataAccessLayer/SchoolAttachBase.cs)
CREATE TABLE schoolattach (
    id serial PRIMARY KEY,
    schoolid integer, attachtype varchar(2), attachpath varchar(100), lasteditby varchar(20),
    lasteditdt varchar(40)
);
CREATE FUNCTION schoolattach_sel_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, attachtype varchar DEFAULT NULL,
    attachpath varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolattach t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolattach' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolattach_save_sp(trantype varchar, id integer DEFAULT NULL,
    schoolid integer DEFAULT NULL, attachtype varchar DEFAULT NULL,
    attachpath varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolattach (schoolid, attachtype, attachpath, lasteditby, lasteditdt)
            VALUES (schoolid, attachtype, attachpath, lasteditby, lasteditdt) RETURNING schoolattach.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolattach t SET schoolid = schoolid, attachtype = attachtype, attachpath = attachpath,
            lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolattach t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- SchoolLeader (schoolleader/SchoolLeaderBase.cs)
CREATE TABLE schoolleader (
    id serial PRIMARY KEY,
    leadername varchar(20), duty varchar(50), idcard varchar(20), schoolid integer,
    tel varchar(50), lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION schoolleader_sel_sp(trantype varchar, id integer DEFAULT NULL,
    leadername varchar DEFAULT NULL, duty varchar DEFAULT NULL, idcard varchar DEFAULT NULL,
    schoolid integer DEFAULT NULL, tel varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM schoolleader t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM schoolleader' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION schoolleader_save_sp(trantype varchar, id integer DEFAULT NULL,
    leadername varchar DEFAULT NULL, duty varchar DEFAULT NULL, idcard varchar DEFAULT NULL,
    schoolid integer DEFAULT NULL, tel varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO schoolleader (leadername, duty, idcard, schoolid, tel, lasteditby, lasteditdt)
            VALUES (leadername, duty, idcard, schoolid, tel, lasteditby, lasteditdt) RETURNING schoolleader.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE schoolleader t SET leadername = leadername, duty = duty, idcard = idcard, schoolid = schoolid,
            tel = tel, lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM schoolleader t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- CardHuman (SourceCode/BelvatixCard/DAL/CardHumanBase.cs)
CREATE TABLE cardhuman (
    id serial PRIMARY KEY,
    name varchar(20), nation varchar(10), sex varchar(2), birth varchar(20), native varchar(20),
    address varchar(100), idno varchar(20), married varchar(50), degree varchar(50),
    visage varchar(50), depart varchar(50), ps varchar(50), onhand varchar(40),
    phone varchar(100), cell varchar(50), email varchar(50), exper varchar(50),
    education varchar(50), home varchar(50), contactperson varchar(50), contactphone varchar(50),
    photo varchar(100), idimage varchar(100), carimage varchar(100), headimage varchar(100),
    driverimage varchar(100), love varchar(50), college varchar(50), intime varchar(40),
    importtime varchar(40), lasteditby varchar(20), lasteditdt varchar(40), carid varchar(40)
);
CREATE FUNCTION cardhuman_sel_sp(trantype varchar, id integer DEFAULT NULL,
    name varchar DEFAULT NULL, nation varchar DEFAULT NULL, sex varchar DEFAULT NULL,
    birth varchar DEFAULT NULL, native varchar DEFAULT NULL, address varchar DEFAULT NULL,
    idno varchar DEFAULT NULL, married varchar DEFAULT NULL, degree varchar DEFAULT NULL,
    visage varchar DEFAULT NULL, depart varchar DEFAULT NULL, ps varchar DEFAULT NULL,
    onhand varchar DEFAULT NULL, phone varchar DEFAULT NULL, cell varchar DEFAULT NULL,
    email varchar DEFAULT NULL, exper varchar DEFAULT NULL, education varchar DEFAULT NULL,
    home varchar DEFAULT NULL, contactperson varchar DEFAULT NULL,
    contactphone varchar DEFAULT NULL, photo varchar DEFAULT NULL, idimage varchar DEFAULT NULL,
    carimage varchar DEFAULT NULL, headimage varchar DEFAULT NULL,
    driverimage varchar DEFAULT NULL, love varchar DEFAULT NULL, college varchar DEFAULT NULL,
    intime varchar DEFAULT NULL, importtime varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL, carid varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM cardhuman t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM cardhuman' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION cardhuman_save_sp(trantype varchar, id integer DEFAULT NULL,
    name varchar DEFAULT NULL, nation varchar DEFAULT NULL, sex varchar DEFAULT NULL,
    birth varchar DEFAULT NULL, native varchar DEFAULT NULL, address varchar DEFAULT NULL,
    idno varchar DEFAULT NULL, married varchar DEFAULT NULL, degree varchar DEFAULT NULL,
    visage varchar DEFAULT NULL, depart varchar DEFAULT NULL, ps varchar DEFAULT NULL,
    onhand varchar DEFAULT NULL, phone varchar DEFAULT NULL, cell varchar DEFAULT NULL,
    email varchar DEFAULT NULL, exper varchar DEFAULT NULL, education varchar DEFAULT NULL,
    home varchar DEFAULT NULL, contactperson varchar DEFAULT NULL,
    contactphone varchar DEFAULT NULL, photo varchar DEFAULT NULL, idimage varchar DEFAULT NULL,
    carimage varchar DEFAULT NULL, headimage varchar DEFAULT NULL,
    driverimage varchar DEFAULT NULL, love varchar DEFAULT NULL, college varchar DEFAULT NULL,
    intime varchar DEFAULT NULL, importtime varchar DEFAULT NULL,
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL, carid varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO cardhuman (name, nation, sex, birth, native, address, idno, married, degree, visage, depart,
            ps, onhand, phone, cell, email, exper, education, home, contactperson,
            contactphone, photo, idimage, carimage, headimage, driverimage, love, college,
            intime, importtime, lasteditby, lasteditdt, carid)
            VALUES (name, nation, sex, birth, native, address, idno, married, degree, visage, depart,
            ps, onhand, phone, cell, email, exper, education, home, contactperson,
            contactphone, photo, idimage, carimage, headimage, driverimage, love, college,
            intime, importtime, lasteditby, lasteditdt, carid) RETURNING cardhuman.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE cardhuman t SET name = name, nation = nation, sex = sex, birth = birth, native = native,
            address = address, idno = idno, married = married, degree = degree,
            visage = visage, depart = depart, ps = ps, onhand = onhand, phone = phone,
            cell = cell, email = email, exper = exper, education = education, home = home,
            contactperson = contactperson, contactphone = contactphone, photo = photo,
            idimage = idimage, carimage = carimage, headimage = headimage,
            driverimage = driverimage, love = love, college = college, intime = intime,
            importtime = importtime, lasteditby = lasteditby, lasteditdt = lasteditdt,
            carid = carid
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM cardhuman t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- EdKillSend (SafeClass/KillRate/edKillSendBase.cs)
CREATE TABLE edkillsend (
    id serial PRIMARY KEY,
    pono varchar(10), senddepart varchar(50), sendcharger varchar(20), killtype varchar(10),
    lasteditby varchar(20), lasteditdt varchar(40)
);
CREATE FUNCTION edkillsend_sel_sp(trantype varchar, id integer DEFAULT NULL,
    pono varchar DEFAULT NULL, senddepart varchar DEFAULT NULL, sendcharger varchar DEFAULT NULL,
    killtype varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL,
    searchwhere varchar DEFAULT NULL)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c refcursor;
BEGIN
    IF upper(trantype) = 'ONE' THEN
        OPEN c FOR SELECT * FROM edkillsend t WHERE t.id = id;
    ELSE
        OPEN c FOR EXECUTE 'SELECT * FROM edkillsend' || coalesce(searchwhere, '');
    END IF;
    RETURN c;
END $$;
CREATE FUNCTION edkillsend_save_sp(trantype varchar, id integer DEFAULT NULL,
    pono varchar DEFAULT NULL, senddepart varchar DEFAULT NULL, sendcharger varchar DEFAULT NULL,
    killtype varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL,
    lasteditdt varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        RETURN QUERY INSERT INTO edkillsend (pono, senddepart, sendcharger, killtype, lasteditby, lasteditdt)
            VALUES (pono, senddepart, sendcharger, killtype, lasteditby, lasteditdt) RETURNING edkillsend.id;
    ELSIF upper(trantype) = 'UPDATE' THEN
        RETURN QUERY UPDATE edkillsend t SET pono = pono, senddepart = senddepart, sendcharger = sendcharger,
            killtype = killtype, lasteditby = lasteditby, lasteditdt = lasteditdt
            WHERE t.id = id RETURNING t.id;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM edkillsend t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;
