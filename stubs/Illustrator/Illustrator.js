// Stand-in for Adobe Illustrator's scripting object model: only what Norledor's scripts touch.
// readText, writeText and exists are handed in by Application.cs.
function File(pathOrFile) {
    var path = pathOrFile instanceof File ? pathOrFile.fsName : String(pathOrFile);
    this.fsName = path.replace(/\\/g, '/');
}

function IllustratorSaveOptions() {
}

var SaveOptions = { DONOTSAVECHANGES: 'DONOTSAVECHANGES' };

function PlacedItem(path) {
    this.path = path;
}

// A link whose file is missing can't be read, as in the real host.
Object.defineProperty(PlacedItem.prototype, 'file', {
    get: function () {
        if (!exists(this.path)) {
            throw new Error('Linked file not found: ' + this.path);
        }
        return new File(this.path);
    },
    set: function (file) {
        this.path = new File(file).fsName;
    }
});

function Document(name, data) {
    this.name = name;
    this.saved = data.saved;
    this.layers = data.layers;
    this.placedItems = data.placedItems.map(function (path) { return new PlacedItem(path); });
    this.selection = null;
}

// Writes the document in the form it was opened from, with the save options beside it.
Document.prototype.saveAs = function (file, options) {
    this.saved = true;
    writeText(new File(file).fsName, JSON.stringify({
        saved: this.saved,
        layers: this.layers,
        placedItems: this.placedItems.map(function (item) { return item.path; }),
        saveOptions: options
    }));
};

Document.prototype.close = function (saving) {
    app.documents.splice(app.documents.indexOf(this), 1);
};

var app = { documents: [] };

Object.defineProperty(app, 'activeDocument', {
    get: function () {
        if (app.documents.length == 0) {
            throw new Error('No document is open.');
        }
        return app.documents[0];
    }
});

Object.defineProperty(this, 'activeDocument', {
    get: function () { return app.activeDocument; }
});

function openDocument(path, name) {
    app.documents.push(new Document(name, JSON.parse(readText(path))));
}
