-- Data the pages need: the open advertisement AT/2023D, its posts (the PostIDs the
-- form compares against) with their seat locations, and the two school lists.
-- No administrator is seeded.

INSERT INTO advertisement (advertisementno, title, publish_at, close_at, active)
VALUES ('AT/2023D', 'Engagement of Apprentice Trainees 2023 (Advertisement AT/2023D)',
        '2023-11-01 00:00:00', '2099-12-31 23:59:59', true);

INSERT INTO post (advertisementno, postid, postname) VALUES
    ('AT/2023D', 'Apprentice-BackOffice',            'Apprentice - Back Office'),
    ('AT/2023D', 'Apprentice-DieselMechanic',        'Apprentice - Diesel Mechanic'),
    ('AT/2023D', 'Apprentice-Fitter',                'Apprentice - Fitter'),
    ('AT/2023D', 'Apprentice-HospitalityManagement', 'Apprentice - Hospitality Management'),
    ('AT/2023D', 'Apprentice-Legal',                 'Apprentice - Legal'),
    ('AT/2023D', 'Apprentice-Machinist/Turner',      'Apprentice - Machinist / Turner'),
    ('AT/2023D', 'Apprentice-Marketing',             'Apprentice - Marketing'),
    ('AT/2023D', 'Apprentice-MassComm',              'Apprentice - Mass Communication'),
    ('AT/2023D', 'Apprentice-Plumber',               'Apprentice - Plumber'),
    ('AT/2023D', 'Apprentice-Welder',                'Apprentice - Welder'),
    ('AT/2023D', 'Back office(Hindi) -Apprentice',   'Apprentice - Back Office (Hindi)'),
    ('AT/2023D', 'Diploma-Architectural Engg.',      'Diploma Apprentice - Architectural Engineering'),
    ('AT/2023D', 'Diploma-Chemical',                 'Diploma Apprentice - Chemical Engineering'),
    ('AT/2023D', 'Diploma-Instrumentation',          'Diploma Apprentice - Instrumentation Engineering'),
    ('AT/2023D', 'Diploma-Mechanical',               'Diploma Apprentice - Mechanical Engineering'),
    ('AT/2023D', 'ITI-Fitter',                       'ITI Apprentice - Fitter'),
    ('AT/2023D', 'ITI-Plumber',                      'ITI Apprentice - Plumber'),
    ('AT/2023D', 'Yoga-Instructor',                  'Apprentice - Yoga Instructor');

INSERT INTO post_location (advertisementno, postid, location) VALUES
    ('AT/2023D', 'Apprentice-BackOffice',            'Head Office'),
    ('AT/2023D', 'Apprentice-DieselMechanic',        'Plant Workshop'),
    ('AT/2023D', 'Apprentice-Fitter',                'Plant'),
    ('AT/2023D', 'Apprentice-HospitalityManagement', 'Guest House'),
    ('AT/2023D', 'Apprentice-Legal',                 'Head Office'),
    ('AT/2023D', 'Apprentice-Machinist/Turner',      'Plant Workshop'),
    ('AT/2023D', 'Apprentice-Marketing',             'Regional Office'),
    ('AT/2023D', 'Apprentice-MassComm',              'Head Office'),
    ('AT/2023D', 'Apprentice-Plumber',               'Township'),
    ('AT/2023D', 'Apprentice-Welder',                'Plant'),
    ('AT/2023D', 'Apprentice-Welder',                'Plant Workshop'),
    ('AT/2023D', 'Back office(Hindi) -Apprentice',   'Head Office'),
    ('AT/2023D', 'Diploma-Architectural Engg.',      'Township'),
    ('AT/2023D', 'Diploma-Chemical',                 'Plant'),
    ('AT/2023D', 'Diploma-Instrumentation',          'Plant'),
    ('AT/2023D', 'Diploma-Mechanical',               'Plant'),
    ('AT/2023D', 'ITI-Fitter',                       'Plant'),
    ('AT/2023D', 'ITI-Plumber',                      'Township'),
    ('AT/2023D', 'Yoga-Instructor',                  'Hospital');

-- Schools within 10 km (the school list; ids from 1).
INSERT INTO school (schoolid, schoolname, hslc) VALUES
    (1, 'Township High School',        false),
    (2, 'Government Boys High School', false),
    (3, 'Government Girls High School', false),
    (4, 'Kendriya Vidyalaya',          false),
    (5, 'Riverside Public School',              false);

-- HSLC schools (the HSLC list).
INSERT INTO school (schoolid, schoolname, hslc) VALUES
    (6, 'Township Higher Secondary School', true),
    (7, 'Government High School',           true),
    (8, 'Kendriya Vidyalaya (HSLC)',        true),
    (9, 'Riverside Public Higher Secondary School',  true);
