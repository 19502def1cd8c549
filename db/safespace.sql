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

-- SchoolInfo (DataAccessLayer/SchoolInfoBase.cs)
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

-- SchoolPlan (DataAccessLayer/SchoolPlanBase.cs)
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

-- SchoolReal (DataAccessLayer/SchoolRealBase.cs)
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

-- SchoolRelation (DataAccessLayer/SchoolRelationBase.cs)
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

-- SchoolAttach (DataAccessLayer/SchoolAttachBase.cs)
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

-- SchoolLeader (DataAccessLayer/SchoolLeaderBase.cs)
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

-- CardHuman (DataAccessLayer/CardHumanBase.cs)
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
CREATE FUNCTION cardhuman_sel_sp(trantype varchar, id varchar DEFAULT NULL,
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
        OPEN c FOR SELECT * FROM cardhuman t WHERE t.id = nullif(id, '')::integer;
    ELSIF trantype = 'ApplyList' THEN
        -- the applicants; @ID is the card type they have a photo for
        OPEN c FOR SELECT * FROM cardhuman t
            WHERE (nullif(name, '') IS NULL OR t.name = name)
              AND (nullif(idno, '') IS NULL OR t.idno = idno)
              AND (nullif(intime, '') IS NULL OR t.intime LIKE intime || '%')
              AND (nullif(id, '') IS NULL OR EXISTS (SELECT 1 FROM cardphoto p
                   WHERE p.cardnameid = id AND p.idno IN (t.idno, t.carid)))
            ORDER BY t.id;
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
    lasteditby varchar DEFAULT NULL, lasteditdt varchar DEFAULT NULL, carid varchar DEFAULT NULL,
    cardfileid varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE key varchar; p record;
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
    ELSIF trantype = 'Move' THEN
        -- move the photo of the person (@IDNo) or vehicle (@cardfileid) for card type @ID
        -- from the temporary area (cardphoto) to the person's record
        key := coalesce(nullif(idno, ''), cardfileid);
        FOR p IN SELECT * FROM cardphoto f WHERE f.idno = key AND f.cardnameid = id::varchar AND NOT f.moved LOOP
            UPDATE cardhuman t SET photo = p.photo WHERE key IN (t.idno, t.carid);
            IF NOT FOUND THEN
                INSERT INTO cardhuman (idno, carid, photo) VALUES (nullif(idno, ''), cardfileid, p.photo);
            END IF;
            UPDATE cardphoto f SET moved = true WHERE f.id = p.id;
            RETURN NEXT p.id;
        END LOOP;
    ELSIF upper(trantype) = 'DELETE' THEN
        RETURN QUERY DELETE FROM cardhuman t WHERE t.id = id RETURNING t.id;
    END IF;
END $$;

-- EdKillSend (DataAccessLayer/edKillSendBase.cs)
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

-- The card applications (safespace.BAL, Population). The procedures called through
-- DBComm.CombineString take their arguments by position, as text: '' and NULL both mean
-- "not given"; new/INSERT returns the new ID first; update leaves a column alone where its
-- argument is not given. Columns whose meaning the callers do not say are named value1...
CREATE TABLE company (
    id serial PRIMARY KEY,
    companyname varchar(100), shortname varchar(50), lasteditby varchar(50)
);
CREATE FUNCTION companyedit(trantype varchar, id varchar, a3 varchar, companyname varchar,
    lasteditby varchar, a6 varchar DEFAULT NULL, shortname varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF trantype = 'new' THEN
        RETURN QUERY INSERT INTO company (companyname, lasteditby)
            VALUES (nullif(companyname, ''), nullif(lasteditby, '')) RETURNING company.id;
    ELSIF trantype = 'updatesname' THEN
        -- the short name of the company of card @4, edited by @5
        RETURN QUERY UPDATE company t SET shortname = shortname, lasteditby = lasteditby
            FROM carddetail d WHERE d.id = companyname::integer AND t.id::varchar = d.companyid
            RETURNING t.id;
    END IF;
END $$;

CREATE TABLE companydetail (
    id serial PRIMARY KEY,
    companyid varchar(20), cardnameid varchar(20), value1 varchar(100), value2 varchar(100),
    value3 varchar(100), value4 varchar(100), value5 varchar(100)
);
CREATE FUNCTION companydetailedit(trantype varchar, id varchar, companyid varchar,
    cardnameid varchar, value1 varchar DEFAULT NULL, value2 varchar DEFAULT NULL,
    value3 varchar DEFAULT NULL, value4 varchar DEFAULT NULL, value5 varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF trantype = 'construct' THEN
        -- the construction card (type 8) names its company in the ID slot
        companyid := id;
    END IF;
    RETURN QUERY INSERT INTO companydetail (companyid, cardnameid, value1, value2, value3, value4, value5)
        VALUES (nullif(companyid, ''), nullif(cardnameid, ''), nullif(value1, ''), nullif(value2, ''),
        nullif(value3, ''), nullif(value4, ''), nullif(value5, '')) RETURNING companydetail.id;
END $$;

CREATE TABLE cardcommuser (
    id serial PRIMARY KEY,
    companyid varchar(20), value1 varchar(100), value2 varchar(100), value3 varchar(100),
    value4 varchar(100), value5 varchar(100), value6 varchar(100), value7 varchar(100),
    value8 varchar(100), value9 varchar(100), value10 varchar(100), value11 varchar(100),
    value12 varchar(100), value13 varchar(100), companydetailid varchar(20)
);
CREATE FUNCTION cardcommuseredit(trantype varchar, id varchar, companyid varchar,
    value1 varchar, value2 varchar, value3 varchar, value4 varchar, value5 varchar,
    value6 varchar, value7 varchar, value8 varchar, value9 varchar, value10 varchar,
    value11 varchar, value12 varchar, value13 varchar, companydetailid varchar)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF trantype IN ('new', 'Construnctnew') THEN
        RETURN QUERY INSERT INTO cardcommuser (companyid, value1, value2, value3, value4, value5,
            value6, value7, value8, value9, value10, value11, value12, value13, companydetailid)
            VALUES (nullif(companyid, ''), nullif(value1, ''), nullif(value2, ''), nullif(value3, ''),
            nullif(value4, ''), nullif(value5, ''), nullif(value6, ''), nullif(value7, ''),
            nullif(value8, ''), nullif(value9, ''), nullif(value10, ''), nullif(value11, ''),
            nullif(value12, ''), nullif(value13, ''), nullif(companydetailid, ''))
            RETURNING cardcommuser.id;
    ELSIF trantype = 'update' THEN
        RETURN QUERY UPDATE cardcommuser t SET companyid = coalesce(nullif(companyid, ''), t.companyid),
            value1 = coalesce(nullif(value1, ''), t.value1), value2 = coalesce(nullif(value2, ''), t.value2),
            value3 = coalesce(nullif(value3, ''), t.value3), value4 = coalesce(nullif(value4, ''), t.value4),
            value5 = coalesce(nullif(value5, ''), t.value5), value6 = coalesce(nullif(value6, ''), t.value6),
            value7 = coalesce(nullif(value7, ''), t.value7), value8 = coalesce(nullif(value8, ''), t.value8),
            value9 = coalesce(nullif(value9, ''), t.value9), value10 = coalesce(nullif(value10, ''), t.value10),
            value11 = coalesce(nullif(value11, ''), t.value11), value12 = coalesce(nullif(value12, ''), t.value12),
            value13 = coalesce(nullif(value13, ''), t.value13),
            companydetailid = coalesce(nullif(companydetailid, ''), t.companydetailid)
            WHERE t.id = id::integer RETURNING t.id;
    END IF;
END $$;

CREATE TABLE cardcommcar (
    id serial PRIMARY KEY,
    companyid varchar(20), value1 varchar(100), value2 varchar(100), value3 varchar(100),
    value4 varchar(100), value5 varchar(100), value6 varchar(100), value7 varchar(100),
    value8 varchar(100), value9 varchar(100), value10 varchar(100), licence varchar(100),
    companydetailid varchar(20), cardfileid varchar(100)
);
CREATE FUNCTION cardcommcaredit(trantype varchar, id varchar, companyid varchar,
    value1 varchar, value2 varchar, value3 varchar, value4 varchar, value5 varchar,
    value6 varchar, value7 varchar, value8 varchar, value9 varchar, value10 varchar,
    licence varchar, companydetailid varchar, cardfileid varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF trantype = 'new' THEN
        RETURN QUERY INSERT INTO cardcommcar (companyid, value1, value2, value3, value4, value5,
            value6, value7, value8, value9, value10, licence, companydetailid, cardfileid)
            VALUES (nullif(companyid, ''), nullif(value1, ''), nullif(value2, ''), nullif(value3, ''),
            nullif(value4, ''), nullif(value5, ''), nullif(value6, ''), nullif(value7, ''),
            nullif(value8, ''), nullif(value9, ''), nullif(value10, ''), nullif(licence, ''),
            nullif(companydetailid, ''), nullif(cardfileid, '')) RETURNING cardcommcar.id;
    ELSIF trantype = 'update' THEN
        RETURN QUERY UPDATE cardcommcar t SET companyid = coalesce(nullif(companyid, ''), t.companyid),
            value1 = coalesce(nullif(value1, ''), t.value1), value2 = coalesce(nullif(value2, ''), t.value2),
            value3 = coalesce(nullif(value3, ''), t.value3), value4 = coalesce(nullif(value4, ''), t.value4),
            value5 = coalesce(nullif(value5, ''), t.value5), value6 = coalesce(nullif(value6, ''), t.value6),
            value7 = coalesce(nullif(value7, ''), t.value7), value8 = coalesce(nullif(value8, ''), t.value8),
            value9 = coalesce(nullif(value9, ''), t.value9), value10 = coalesce(nullif(value10, ''), t.value10),
            licence = coalesce(nullif(licence, ''), t.licence),
            companydetailid = coalesce(nullif(companydetailid, ''), t.companydetailid)
            WHERE t.id = id::integer RETURNING t.id;
    END IF;
END $$;

-- the file kept for a company's user or vehicle (@4); a blank file number is given one
CREATE TABLE fileaccept (
    id serial PRIMARY KEY,
    companyid varchar(20), ownerid varchar(20), fileno varchar(20)
);
CREATE FUNCTION fileacceptedit(trantype varchar, id varchar, companyid varchar, ownerid varchar)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF NOT EXISTS (SELECT 1 FROM fileaccept t WHERE t.companyid IS NOT DISTINCT FROM nullif(companyid, '')
                   AND t.ownerid = ownerid) THEN
        INSERT INTO fileaccept (companyid, ownerid) VALUES (nullif(companyid, ''), ownerid);
    END IF;
    RETURN QUERY UPDATE fileaccept t SET fileno = 'F' || lpad(t.id::varchar, 6, '0')
        WHERE t.companyid IS NOT DISTINCT FROM nullif(companyid, '') AND t.ownerid = ownerid
          AND coalesce(t.fileno, '') = '' RETURNING t.id;
END $$;

CREATE TABLE carddetail (
    id serial PRIMARY KEY,
    cardnameid varchar(20), maturity varchar(40), cardnumber varchar(50), companyid varchar(20),
    commuserid varchar(20), commcarid varchar(20), value1 varchar(100), value2 varchar(100),
    value3 varchar(100), value4 varchar(100), status varchar(20), value5 varchar(100),
    companydetailid varchar(20), createdby varchar(50), lasteditby varchar(50)
);
CREATE FUNCTION carddetailedit(trantype varchar, id varchar, cardnameid varchar, maturity varchar,
    cardnumber varchar, companyid varchar DEFAULT NULL, commuserid varchar DEFAULT NULL,
    commcarid varchar DEFAULT NULL, value1 varchar DEFAULT NULL, value2 varchar DEFAULT NULL,
    value3 varchar DEFAULT NULL, value4 varchar DEFAULT NULL, status varchar DEFAULT NULL,
    value5 varchar DEFAULT NULL, companydetailid varchar DEFAULT NULL,
    createdby varchar DEFAULT NULL, lasteditby varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF trantype = 'new' THEN
        RETURN QUERY INSERT INTO carddetail (cardnameid, maturity, cardnumber, companyid, commuserid,
            commcarid, value1, value2, value3, value4, status, value5, companydetailid, createdby, lasteditby)
            VALUES (nullif(cardnameid, ''), nullif(maturity, ''), nullif(cardnumber, ''),
            nullif(companyid, ''), nullif(commuserid, ''), nullif(commcarid, ''), nullif(value1, ''),
            nullif(value2, ''), nullif(value3, ''), nullif(value4, ''), nullif(status, ''),
            nullif(value5, ''), nullif(companydetailid, ''), nullif(createdby, ''), nullif(lasteditby, ''))
            RETURNING carddetail.id;
    ELSIF trantype IN ('update', 'confirm') THEN
        RETURN QUERY UPDATE carddetail t SET cardnameid = coalesce(nullif(cardnameid, ''), t.cardnameid),
            maturity = coalesce(nullif(maturity, ''), t.maturity),
            cardnumber = coalesce(nullif(cardnumber, ''), t.cardnumber),
            companyid = coalesce(nullif(companyid, ''), t.companyid),
            commuserid = coalesce(nullif(commuserid, ''), t.commuserid),
            commcarid = coalesce(nullif(commcarid, ''), t.commcarid),
            value1 = coalesce(nullif(value1, ''), t.value1), value2 = coalesce(nullif(value2, ''), t.value2),
            value3 = coalesce(nullif(value3, ''), t.value3), value4 = coalesce(nullif(value4, ''), t.value4),
            status = coalesce(nullif(status, ''), t.status), value5 = coalesce(nullif(value5, ''), t.value5),
            companydetailid = coalesce(nullif(companydetailid, ''), t.companydetailid),
            lasteditby = coalesce(nullif(lasteditby, ''), t.lasteditby)
            WHERE t.id = id::integer RETURNING t.id;
    END IF;
END $$;

-- the driver card's photo values
CREATE TABLE carddetailexpand (
    id serial PRIMARY KEY,
    cardid varchar(20), value1 varchar(100), value2 varchar(100), value3 varchar(100)
);
CREATE FUNCTION carddetailexpandedit(trantype varchar, cardid varchar, value1 varchar,
    value2 varchar, value3 varchar)
RETURNS SETOF integer LANGUAGE sql AS $$
    INSERT INTO carddetailexpand (cardid, value1, value2, value3)
    VALUES (nullif(cardid, ''), nullif(value1, ''), nullif(value2, ''), nullif(value3, ''))
    RETURNING id;
$$;

-- a card's status records
CREATE TABLE cardrecord (
    id serial PRIMARY KEY,
    cardid varchar(20), status varchar(20), useraccount varchar(50)
);
CREATE FUNCTION cardrecordedit(trantype varchar, id varchar, cardid varchar, status varchar,
    useraccount varchar)
RETURNS SETOF integer LANGUAGE sql AS $$
    INSERT INTO cardrecord (cardid, status, useraccount)
    VALUES (nullif(cardid, ''), nullif(status, ''), nullif(useraccount, '')) RETURNING id;
$$;

-- the temporary area of the applicants' photos (CardHuman_Save_sp Move empties it)
CREATE TABLE cardphoto (
    id serial PRIMARY KEY,
    idno varchar(40), cardnameid varchar(20), photo varchar(100), moved boolean NOT NULL DEFAULT false
);

-- entry-permit forms: @5..@26 are the caller's fields 0..21, @28 and @29 its fields 23 and 24,
-- @33 its field 22, @31 the status
CREATE TABLE comeappform (
    id serial PRIMARY KEY,
    companydetailid varchar(20),
    value0 varchar(100), value1 varchar(100), value2 varchar(100), value3 varchar(100),
    value4 varchar(100), value5 varchar(100), value6 varchar(100), value7 varchar(100),
    value8 varchar(100), value9 varchar(100), value10 varchar(100), value11 varchar(100),
    value12 varchar(100), value13 varchar(100), value14 varchar(100), value15 varchar(100),
    value16 varchar(100), value17 varchar(100), value18 varchar(100), value19 varchar(100),
    value20 varchar(100), value21 varchar(100), value22 varchar(100), value23 varchar(100),
    value24 varchar(100), status varchar(20)
);
CREATE FUNCTION comeappformedit(trantype varchar, id varchar, a3 varchar, companydetailid varchar,
    value0 varchar, value1 varchar, value2 varchar, value3 varchar, value4 varchar, value5 varchar,
    value6 varchar, value7 varchar, value8 varchar, value9 varchar, value10 varchar, value11 varchar,
    value12 varchar, value13 varchar, value14 varchar, value15 varchar, value16 varchar,
    value17 varchar, value18 varchar, value19 varchar, value20 varchar, value21 varchar,
    a27 varchar, value23 varchar, value24 varchar, a30 varchar, status varchar, a32 varchar,
    value22 varchar, a34 varchar, a35 varchar, a36 varchar, a37 varchar, a38 varchar)
RETURNS SETOF integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE v varchar[] := ARRAY[value0, value1, value2, value3, value4, value5, value6, value7,
    value8, value9, value10, value11, value12, value13, value14, value15, value16, value17,
    value18, value19, value20, value21, value22, value23, value24];
BEGIN
    IF upper(trantype) = 'INSERT' THEN
        INSERT INTO comeappform (companydetailid, status) VALUES (nullif(companydetailid, ''), nullif(status, ''))
            RETURNING comeappform.id INTO id;
    END IF;
    RETURN QUERY UPDATE comeappform t SET companydetailid = coalesce(nullif(companydetailid, ''), t.companydetailid),
        value0 = coalesce(nullif(v[1], ''), t.value0), value1 = coalesce(nullif(v[2], ''), t.value1),
        value2 = coalesce(nullif(v[3], ''), t.value2), value3 = coalesce(nullif(v[4], ''), t.value3),
        value4 = coalesce(nullif(v[5], ''), t.value4), value5 = coalesce(nullif(v[6], ''), t.value5),
        value6 = coalesce(nullif(v[7], ''), t.value6), value7 = coalesce(nullif(v[8], ''), t.value7),
        value8 = coalesce(nullif(v[9], ''), t.value8), value9 = coalesce(nullif(v[10], ''), t.value9),
        value10 = coalesce(nullif(v[11], ''), t.value10), value11 = coalesce(nullif(v[12], ''), t.value11),
        value12 = coalesce(nullif(v[13], ''), t.value12), value13 = coalesce(nullif(v[14], ''), t.value13),
        value14 = coalesce(nullif(v[15], ''), t.value14), value15 = coalesce(nullif(v[16], ''), t.value15),
        value16 = coalesce(nullif(v[17], ''), t.value16), value17 = coalesce(nullif(v[18], ''), t.value17),
        value18 = coalesce(nullif(v[19], ''), t.value18), value19 = coalesce(nullif(v[20], ''), t.value19),
        value20 = coalesce(nullif(v[21], ''), t.value20), value21 = coalesce(nullif(v[22], ''), t.value21),
        value22 = coalesce(nullif(v[23], ''), t.value22), value23 = coalesce(nullif(v[24], ''), t.value23),
        value24 = coalesce(nullif(v[25], ''), t.value24), status = coalesce(nullif(status, ''), t.status)
        WHERE t.id = id::integer RETURNING t.id;
END $$;

-- checkers and persons in charge of the entry permits: a row when one of that name exists
CREATE TABLE checkerinfo (
    id serial PRIMARY KEY,
    checker varchar(50), cometype varchar(20), ischarger boolean NOT NULL DEFAULT false
);
CREATE FUNCTION checkerinfoedit_sp(trantype varchar, id varchar, checker varchar,
    cometype varchar DEFAULT NULL)
RETURNS SETOF integer LANGUAGE sql AS $$
    SELECT t.id FROM checkerinfo t
    WHERE t.checker = $3 AND (($1 = 'chechchecker' AND NOT t.ischarger AND t.cometype = $4)
                           OR ($1 = 'Checkcharger' AND t.ischarger));
$$;

-- visitors and their entries
CREATE TABLE comeuser (
    id serial PRIMARY KEY,
    name varchar(50), idno varchar(40), companyname varchar(100)
);
CREATE TABLE comerecord (
    id serial PRIMARY KEY,
    comeuserid integer, intime varchar(40), outtime varchar(40)
);
CREATE FUNCTION comeuseredit(trantype varchar, comeuserid varchar)
RETURNS SETOF comeuser LANGUAGE sql AS $$
    SELECT * FROM comeuser WHERE $1 = 'RealDetailgrid' AND id = $2::integer;
$$;
CREATE FUNCTION comerecordedit(trantype varchar, comeuserid varchar)
RETURNS SETOF comerecord LANGUAGE sql AS $$
    SELECT * FROM comerecord WHERE $1 = 'ComeRecord' AND comeuserid = $2::integer ORDER BY id;
$$;

-- temporary residents: the rows Population's grid lists, their applications and confirmations
CREATE TABLE apptmp (
    id serial PRIMARY KEY,
    name varchar(50), idno varchar(40), applyuser varchar(50), comelocaldate varchar(40),
    handledate varchar(40), islive integer, iswhcenter integer, templiveaddr varchar(100),
    confirmer varchar(50)
);
CREATE FUNCTION apptmp_new(trantype varchar, id integer, "user" varchar, comelocaldate varchar,
    handledate varchar, islive integer, iswhcenter integer, templiveaddr varchar)
RETURNS SETOF integer LANGUAGE sql AS $$
    UPDATE apptmp SET applyuser = $3, comelocaldate = $4, handledate = $5, islive = $6,
        iswhcenter = $7, templiveaddr = $8
    WHERE id = $2 RETURNING id;
$$;
CREATE FUNCTION apptmp_confirm(trantype varchar, id integer, confirmer varchar)
RETURNS SETOF integer LANGUAGE sql AS $$
    -- only an application not yet confirmed can be
    UPDATE apptmp SET confirmer = $3
    WHERE id = $2 AND applyuser IS NOT NULL AND confirmer IS NULL RETURNING id;
$$;
