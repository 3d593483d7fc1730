CREATE TABLE channel_videos (ID INTEGER PRIMARY KEY, title TEXT, description TEXT, thumbnail TEXT, videoid TEXT, likecount TEXT, viewcount TEXT, keywords TEXT, favchannelid INTEGER DEFAULT 1);
INSERT INTO channel_videos (ID, title, description, thumbnail, videoid, likecount, viewcount, keywords) VALUES
(1, 'Basic English: Greetings', 'Say hello and goodbye. Words for every day.', '', 'bEgreet0001', '123456', '1234567', 'basic english, greetings'),
(2, 'Basic English: Numbers', 'Count from one to one hundred. Practise with us.', '', 'bEnumbr0002', '15500', '9876', 'basic english, numbers'),
(3, 'English Lessons: At Home', 'Talk about your home. Rooms and things.', '', 'eLhome00003', '0', '0', 'english lessons, home'),
(4, 'English Lessons: Weather', 'Talk about the weather. Rain, sun and wind.', '', 'eLweath0004', '870', '15000', 'english lessons, weather'),
(5, 'Learn the Present Simple', 'When to use the present simple. Many examples.', '', 'lGpres00005', '2300', '45000', 'learn grammar, tenses'),
(6, 'Learn Articles: a, an &amp; the', 'Which article to choose. Short rules.', '', 'lGartic0006', '1200', '30500', 'learn grammar, articles'),
(7, 'At the Gym', 'Words for exercise. Ask the trainer.', '', 'fBgym000007', '450', '8800', 'health, fitness'),
(8, 'At the Beauty Salon', 'Book a haircut. Words for beauty.', '', 'fBsalon0008', '320', '6100', 'beauty, health'),
(9, 'Shopping for Clothes', 'Ask for a size. Pay at the till.', '', 'sEcloth0009', '990', '20400', 'shopping, clothes'),
(10, 'At the Supermarket', 'Find food and prices. Useful phrases.', '', 'sEsuper0010', '760', '12000', 'shopping, food'),
(11, 'Business Meetings', 'Open a meeting. Agree and disagree politely.', '', 'bUmeet00011', '1500', '25000', 'business, meetings'),
(12, 'Writing Business Emails', 'Start and end an email. Formal words.', '', 'bUemail0012', '1100', '19000', 'business, email'),
(13, 'At School', 'Words for the classroom. Talk to the teacher.', '', 'eDschoo0013', '640', '9900', 'education, school'),
(14, 'University Life', 'Apply and enrol. Talk about your studies.', '', 'eDuni000014', '530', '7700', 'education, university'),
(352, 'At the Airport', 'Check in and board. Travel phrases.', '', 'oTairpo0352', '410', '5200', 'travel'),
(353, 'Ordering at a Restaurant', 'Ask for the menu. Order and pay.', '', 'oTresta0353', '0', '0', 'restaurant');
